using System;
using System.Collections;

namespace DriverDW
{
	/// <summary>
	/// Enumerates the ConversionInfo objects in a ConversionInfoCollection object
	/// </summary>
	public class ConversionInfoCollection: CollectionBase, IEnumerable, IEnumerator
	{
		/// <summary>
		/// The current ConversionInfo object
		/// </summary>
		private int _enumIndex = -1;

		/// <summary>
		/// Is the collection is changed, Enumerator is dirty
		/// </summary>
		private bool _enumIsDirty = false;
 
		/// <summary>
		/// Creates a new instance of the ConversionInfoCollection class
		/// </summary>
		public ConversionInfoCollection()
		{

		}

		/// <summary>
		/// Indexer for the ConversionInfo class; get or set by Competitor and Type
		/// </summary>
		public ConversionInfo this[string Type, string Competitor]
		{
			// Returns the first entry whose type and competitor names match exactly,
			// case-sensitive, or null when none does.
			get
			{
				int Index = IndexOf(Type,Competitor);

				if(Index >= 0) return List[Index] as ConversionInfo;

				return null;
			}
			set
			{
				int Index = IndexOf(Type,Competitor);

				// Replaces a matching entry, or appends when there is none. Replacing does not set
				// the dirty flag, only appending does.
				if(Index >= 0) List[Index] = value;
				else Add(value);
			}
		}

		/// <summary>
		/// Copies all ConversionInfo objects to an array
		/// </summary>
		/// <param name="array">Destination for the copy</param>
		/// <param name="index">The starting index to copy to</param>
		public void CopyTo(Array array, int index)
		{
			List.CopyTo(array,index);
		}

		/// <summary>
		/// Adds a ConversionInfo to the collection
		/// </summary>
		/// <param name="value">The ConversionInfo object to add</param>
		/// <returns>Index in the collection</returns>
		public int Add(ConversionInfo value)
		{
			// Any add marks the enumeration stale. MoveNext and Reset then throw until
			// GetEnumerator is called again.
			_enumIsDirty = true;
			
			return List.Add(value);
		}

		/// <summary>
		/// Does the collection contain the requested object?
		/// </summary>
		/// <param name="value">The item to look for</param>
		/// <returns>True if the collection contains the ConversionInfo object, else false</returns>
		public bool Contains(ConversionInfo value)
		{
			return List.Contains(value);
		}
		
		/// <summary>
		/// Returns the index of the ConversionInfo object
		/// </summary>
		/// <param name="value">The ConversionInfo to find</param>
		/// <returns>The index of the item or -1 if not found</returns>
		public int IndexOf(ConversionInfo value)
		{
			return List.IndexOf(value);		
		}

		/// <summary>
		/// Returns the index of the ConversionInfo object by name
		/// </summary>
		/// <param name="Type">The Type of ConversionInfo to find</param>
		/// <param name="Competitor">The Competitor of ConversionInfo to find</param>
		/// <returns>The index of the item or -1 if not found</returns>
		public int IndexOf(string Type, string Competitor)
		{
			int i = 0;
			ConversionInfo Converter;

			while(i < List.Count)
			{
				Converter = List[i] as ConversionInfo;

				if(Converter != null)
				{
					// Entries that are not ConversionInfo are skipped rather than failing the
					// search.
					if((Converter.TypeName == Type) && (Converter.CompetitorName == Competitor)) return i;
				}

				i++;
			}

			return -1;
		}

		/// <summary>
		/// Inserts a ConversionInfo object into the collection
		/// </summary>
		/// <param name="index">The position of the insert</param>
		/// <param name="value">The value to insert</param>
		public void Insert(int index, ConversionInfo value)
		{
			// Marks the enumeration stale, as Add does.
			_enumIsDirty= true;
			
			List.Insert(index,value);
		}

		/// <summary>
		/// Removes a ConversionInfo object from the collection
		/// </summary>
		/// <param name="value">The value to remove</param>
		public void Remove(ConversionInfo value)
		{
			_enumIsDirty = true;
			
			List.Remove(value);
		}


		#region IEnumerator Members

		/// <summary>
		/// Resets the collection, and invalidates the Enumerator
		/// </summary>
		public void Reset()
		{
			// A stale enumeration cannot be restarted here. A new GetEnumerator call clears the
			// flag.
			if(this._enumIsDirty) throw new System.InvalidOperationException("ConversionInfoCollection has changed, get new Enumerator");
			
			_enumIndex = -1;
		}

		/// <summary>
		/// The current object in the Enumeation
		/// </summary>
		object IEnumerator.Current
		{
			// Before the first MoveNext the index is -1, so reading Current throws.
			get { return (List[_enumIndex]); }
		}

		/// <summary>
		/// The current ConversionInfo object
		/// </summary>
		public ConversionInfo Current
		{
			get {return (List[_enumIndex] as ConversionInfo);}
		}

		/// <summary>
		/// Moves to the next object in the Enumeration
		/// </summary>
		/// <returns>True is there are more objects, else false</returns>
		public bool MoveNext()
		{
			if(this._enumIsDirty) throw new System.InvalidOperationException("ConversionInfoCollection has changed, get new Enumerator");

			// Advances only while another item exists. At the end the index stays on the last
			// item.
			if((_enumIndex+1) < List.Count)
			{
				_enumIndex++;

				return true;
			}

			return false;
		}    

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Gets an enumerator for the collection; note this is a copy of the collection
		/// </summary>
		/// <returns></returns>
		public ConversionInfoCollection GetEnumerator()
		{
			// Each enumeration walks its own copy with its own position, so enumerations may
			// overlap, as a nested foreach does.
			_enumIsDirty = false;
			_enumIndex = -1;
			ConversionInfoCollection enumerator = new ConversionInfoCollection();
			enumerator.InnerList.AddRange(InnerList);
			return enumerator;
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion
	}
}
