using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
	/// <summary>
	/// Reaches the forms' private members, and answers the modal dialogs and message boxes that
	/// open while a call runs, recording what each of them said.
	/// </summary>
	static class Ui
	{
		public static List<string> Answer(DialogResult answer, Action call)
		{
			return Answer(delegate(Form dialog) { dialog.DialogResult = answer; }, call);
		}

		public static List<string> Answer(Action<Form> answer, Action call)
		{
			List<string> said = new List<string>();
			List<Form> answered = new List<Form>();
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in OpenForms())
					if (form.Modal && form.Visible && !answered.Contains(form))
					{
						answered.Add(form);
						said.Add(Describe(form));
						answer(form);
					}
			};
			timer.Start();
			try { call(); }
			finally { timer.Dispose(); }
			return said;
		}

		public static Form[] OpenForms()
		{
			List<Form> forms = new List<Form>();
			foreach (Form form in Application.OpenForms) forms.Add(form);
			return forms.ToArray();
		}

		/// <summary>
		/// The caption, then the message of a message box or the texts of a dialog's controls.
		/// </summary>
		static string Describe(Form form)
		{
			FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
			string text = form.Text;
			if (message != null) return text + ": " + message.GetValue(form);
			foreach (Control control in form.Controls)
			{
				text += "\n" + control.Text;
				ListView list = control as ListView;
				if (list != null)
					foreach (ListViewItem item in list.Items)
						foreach (ListViewItem.ListViewSubItem sub in item.SubItems)
							text += "\n" + sub.Text;
			}
			return text;
		}

		/// <summary>
		/// Answers a folder dialog as a user who picks the documents folder and presses OK.
		/// </summary>
		public static void ChooseDocuments(Form dialog)
		{
			foreach (Control control in dialog.Controls)
			{
				TreeView folders = control as TreeView;
				if (folders != null) folders.SelectedNode = folders.Nodes[0].Nodes[0];
			}
			foreach (Control control in dialog.Controls)
				if (control.Text == "OK") ((Button)control).PerformClick();
		}

		public static object Get(object target, string field)
		{
			return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		public static object Call(object target, string method, params object[] args)
		{
			return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Static).Invoke(target, args);
		}
	}
}
