/*
 * Runs a one-window tool that hands a destination folder to a converter library loaded from disk
 * at run time. The Start button checks the folder, then loads the library named in the
 * ConverterFolder setting, creates an object of the class named in the code, and calls its
 * Transfer method with six string arguments. Each of the three DNet_ steps returns false or -1 on
 * failure, after showing a message built by its matching _Catch helper from the exception's type
 * name. The steps share the bException flag and run in order, each only after the previous one
 * succeeds. While the library runs, an AssemblyResolve handler finds its dependencies in the same
 * folder as m_strTargetFolder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

namespace ConvertWorkpapersCS
{
    public partial class Driver : Form
    {
        // Class variable to hold the target folder
        private string m_strTargetFolder;

        /// <summary>
        /// Sets up the form; the combo box gets one entry, which is selected, and the destination
        /// box starts at the user's Personal (documents) folder.
        /// </summary>
        public Driver()
        {
            InitializeComponent();
            this.CenterToScreen();
            // Fill the competitor combo box on the screen
            cbCompetitors.Items.Add("ProSystem fx");
            // Selecting index 0 here means btnStart_Click can call SelectedItem.ToString() without
            // the user picking an entry first.
            cbCompetitors.SelectedIndex = 0;
            txtDestDir.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        /// <summary>
        /// Runs the whole conversion on the UI thread. When the work finishes, whether it succeeded
        /// or not, the form is closed and disposed.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            // Repaints the form before the checks so the click does not leave a half-drawn window.
            this.Update();
            string strDestPath = txtDestDir.Text;
            // Stops early if the folder in the text box is missing. The folder is not created, and
            // the form stays open so another path can be chosen.
            bool bDirExist = Directory.Exists(strDestPath);
            if (bDirExist == false)
            {
                MessageBox.Show("The directory \"" + strDestPath + "\" does not exist.\n\n" +
                 "Please select a different destination folder.");
            }
            else
            {
                // Saves the current cursor so it can be put back after the wait cursor.
                Cursor cursor = this.Cursor;
                this.Cursor = Cursors.WaitCursor;
                // A second Update makes the wait cursor visible before the long blocking call
                // starts.
                this.Update();

                // Fill the variables passed to the COM/DLL
                string strSelectedCompetitor = cbCompetitors.SelectedItem.ToString();

                System.Reflection.Assembly asm = null;
                string strFunction = "Transfer";

                // Passed through reflection as the object[] of arguments, one string per
                // parameter, so Transfer must accept six parameters in this order. The destination
                // folder fills both the third and the fourth place.
                string[] strArgsCommon =
                {
                "L",
                "not applicable",
                strDestPath,  // This corresponds to the export folder from PFX - e.g. C:\TEMP
                strDestPath,  // This corresponds to the chosen folder to start the migration - e.g. C:\TEMP
                "UserID",
                "ConvertEgmt"
                };

                // Must be set before the resolve handler is attached, since
                // appDomain_AssemblyResolve builds its paths from this field.
                m_strTargetFolder = Properties.Settings.Default.ConverterFolder;

                bool bException = false;
                AppDomain appDomain = AppDomain.CurrentDomain;
                // Attached only for the duration of the conversion, so dependency lookups outside
                // this click are not redirected to the converter folder.
                appDomain.AssemblyResolve +=
                 new ResolveEventHandler(appDomain_AssemblyResolve);

                // A substring match on the selected text. Only this one entry leads to any work;
                // any other selection skips straight to cleanup.
                if (strSelectedCompetitor.IndexOf("ProSystem fx") >= 0)
                {
                    string strAppPath = Path.Combine(m_strTargetFolder, "tpfwwkpg.dll");
                    string strClassName = "tpfwwkpg.Pfw";
                    // Each step runs only if the one before it succeeded. Each step also resets
                    // bException to false on entry, so after a failure the flag reflects only the
                    // step that failed.
                    bool bLoadAssembly = this.DNet_LoadAssembly(
                     ref asm, strAppPath, ref bException);
                    if (bLoadAssembly == true)
                    {
                        System.Object oXferObj = null;
                        bool bCreateInstance = this.DNet_CreateInstance(ref oXferObj,
                         ref asm, strAppPath, strClassName, ref bException);
                        if (bCreateInstance == true)
                        {
                            System.Type tXferType = oXferObj.GetType();
                                // The int the method returns is discarded. Success or failure is
                                // seen here only through bException and the messages the helpers
                                // show.
                                this.DNet_InvokeMember(ref tXferType, ref oXferObj,
                                     strAppPath, strFunction, strArgsCommon, ref bException);
                        }
                    }
                }

                // True only when one of the steps caught an exception. A null from CreateInstance
                // shows its own message but leaves this false.
                if (bException == true)
                    MessageBox.Show("Exiting ConvertEgmt ... .");
                // Removing a new delegate instance works because delegates compare equal when they
                // share target and method, so this detaches the handler added above.
                appDomain.AssemblyResolve -= new ResolveEventHandler(appDomain_AssemblyResolve);
                appDomain = null;

                // Driver is the form passed to Application.Run, so closing it ends the application
                // after one conversion attempt.
                this.Close();
                this.Dispose();
                this.Cursor = cursor;
            } // else, else (the selected directory existed)
        }

        /// <summary>
        /// Called by the runtime when a dependency of the loaded library cannot be found.
        /// Assembly.LoadFile does not search the loaded file's own folder, so this handler looks in
        /// m_strTargetFolder instead.
        /// </summary>
        private System.Reflection.Assembly appDomain_AssemblyResolve(
             object sender, ResolveEventArgs args)
        {
            int iCommaIndex = args.Name.IndexOf(",");
            // Returns null when there is no comma (-1) or the name starts with one (0), which lets
            // the runtime report its normal load failure.
            if (iCommaIndex <= 0) return null;
            string strModuleName = args.Name.Substring(0, iCommaIndex);
            string strModulePath = Path.Combine(m_strTargetFolder, strModuleName + ".dll");
            if (File.Exists(strModulePath) == true)
            {
                return System.Reflection.Assembly.LoadFile(strModulePath);
            }
            // Returning null also covers a missing file, so the original resolve failure surfaces
            // in whichever step asked for it.
            return null;
        }

        /// <summary>
        /// Turns the type name of an exception from loading the library into a message box. The
        /// type arrives as a string, so a derived exception type matches none of the named cases
        /// and falls to the last branch.
        /// </summary>
        private void DNet_LoadAssembly_Catch(string strExSrc, string strExType,
         string strAppPath)
        {
            string strMessage;
            // These comparisons are exact and case-sensitive against the full type name that
            // Ex.GetType().ToString() produces.
            if (strExType == "System.ArgumentNullException")
            {
                strMessage = string.Format(
                 "Error in " + strExSrc + ": Unable to find assembly: the specified " +
                 "path is null.");
                System.Windows.Forms.MessageBox.Show(strMessage, "Assembly Not Found",
                 System.Windows.Forms.MessageBoxButtons.OK,
                 System.Windows.Forms.MessageBoxIcon.Error);
            }
            else if (strExType == "System.IO.FileNotFoundException")
            {
                strMessage = string.Format(
                 "Error in " + strExSrc + ": Could not find the specified assembly \"{0}\".",
                 strAppPath);
                System.Windows.Forms.MessageBox.Show(strMessage, "Assembly Not Found",
                 System.Windows.Forms.MessageBoxButtons.OK,
                 System.Windows.Forms.MessageBoxIcon.Error);
            }
            else if (strExType == "System.Security.SecurityException")
            {
                strMessage = string.Format(
                 "Error in " + strExSrc + ": User does not have the required permission " +
                 "to load the specified assembly: \"{0}\".",
                 strAppPath);
                System.Windows.Forms.MessageBox.Show(strMessage, "Security Error",
                 System.Windows.Forms.MessageBoxButtons.OK,
                 System.Windows.Forms.MessageBoxIcon.Error);
            }
            else
            {
                strMessage = string.Format(
                 strExSrc + ": An error of type \"" + strExType + "\" occurred when loading " +
                 "the assembly: \"{0}\".", strAppPath);
                System.Windows.Forms.MessageBox.Show(strMessage, "Security Error",
                 System.Windows.Forms.MessageBoxButtons.OK,
                 System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same pattern as the load helper, for failures while creating the object. Its messages
        /// also name the class that was requested.
        /// </summary>
        private void DNet_CreateInstance_Catch(string strExSrc, string strExType,
         string strAppPath, string strClassName)
        {
            string strMessage;
            if (strExType == "System.ArgumentException")
            {
                strMessage = string.Format(
                 "Error in {0}: Could not create a class instance from the assembly " +
                 "\"{1}\". The specified type \"{2}\" is the empty string, or prefixed with " +
                 "zero, or too long (>= 1024 characters).",
                 strExSrc, strAppPath, strClassName);
                System.Windows.Forms.MessageBox.Show(strMessage, "Invalid Type",
                 System.Windows.Forms.MessageBoxButtons.OK,
                 System.Windows.Forms.MessageBoxIcon.Error);
            }
            else if (strExType == "System.ArgumentNullException")
            {
                strMessage = string.Format(
                 "Error in {0}: Could not create a class instance from the assembly " +
                 "\"{1}\". The specified type is null.",
                 strExSrc, strAppPath);
                System.Windows.Forms.MessageBox.Show(strMessage, "Null Type",
                 System.Windows.Forms.MessageBoxButtons.OK,
                 System.Windows.Forms.MessageBoxIcon.Error);
            }
            else if (strExType == "System.MissingMethodException")
            {
                strMessage = string.Format(
                 "Error in {0}: Could not create a class instance from the assembly " +
                 "\"{1}\". No matching constructor was found for the specified " +
                 "type \"{2}\".",
                 strExSrc, strAppPath, strClassName);
                System.Windows.Forms.MessageBox.Show(strMessage, "Invalid Constructor",
                 System.Windows.Forms.MessageBoxButtons.OK,
                 System.Windows.Forms.MessageBoxIcon.Error);
            }
            else
            {
                strMessage = string.Format(
                 "Error in {0}: An unspecified error occurred when creating a class " +
                 "instance of type \"{1}\" from the assembly \"{2}\".",
                 strExSrc, strClassName, strAppPath);
                System.Windows.Forms.MessageBox.Show(strMessage, "Invalid Type",
                 System.Windows.Forms.MessageBoxButtons.OK,
                 System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same pattern for failures of the reflective call. An exception thrown inside the called
        /// method arrives wrapped in a TargetInvocationException, and a return value that is not an
        /// int raises an InvalidCastException; both land in the last branch.
        /// </summary>
        private void DNet_InvokeMember_Catch(string strExSrc, string strExType,
         string strAppPath, string strFctName)
        {
            string strMessage;
            if (strExType == "System.ArgumentNullException")
            {
                strMessage = string.Format(
                 "Error in {0}: Unable to invoke the specified function \"{1}\" in the " +
                 "assembly " + "\"{2}\". The BindingFlags parameter specifies \"CreateInstance\", " +
                 "and the type name is a null reference.",
                 strExSrc, strFctName, strAppPath);
                System.Windows.Forms.MessageBox.Show(strMessage, "Invalid Argument",
                 System.Windows.Forms.MessageBoxButtons.OK,
                 System.Windows.Forms.MessageBoxIcon.Error);
            }
            else if (strExType == "System.ArgumentException")
            {
                strMessage = string.Format(
                 "Error in {0}: Unable to invoke the specified function \"{1}\" in the " +
                 "assembly " + "\"{2}\". Either a problem exists in the BindingFlags, or the " +
                 "argument list either contains a null reference or is multidimensional.",
                 strExSrc, strFctName, strAppPath);
                System.Windows.Forms.MessageBox.Show(strMessage, "Invalid Argument",
                 System.Windows.Forms.MessageBoxButtons.OK,
                 System.Windows.Forms.MessageBoxIcon.Error);
            }
            else if (strExType == "System.MethodAccessException")
            {
                strMessage = string.Format(
                 "Error in {0}: Unable to invoke the specified function \"{1}\" in the " +
                 "assembly " + "\"{2}\" - it is a class initializer.",
                 strExSrc, strFctName, strAppPath);
                System.Windows.Forms.MessageBox.Show(strMessage, "Invalid Method Access",
                 System.Windows.Forms.MessageBoxButtons.OK,
                 System.Windows.Forms.MessageBoxIcon.Error);
            }
            else if (strExType == "System.MissingFieldException")
            {
                strMessage = string.Format(
                 "Error in {0}: Unable to invoke the specified function \"{1}\" in the " +
                 "assembly " + "\"{2}\" - it cannot be found.",
                 strExSrc, strFctName, strAppPath);
                System.Windows.Forms.MessageBox.Show(strMessage, "Missing Field",
                 System.Windows.Forms.MessageBoxButtons.OK,
                 System.Windows.Forms.MessageBoxIcon.Error);
            }
            else if (strExType == "System.MissingMethodException")
            {
                strMessage = string.Format(
                 "Error in {0}: Unable to invoke the specified function \"{1}\" in the " +
                 "assembly " + "\"{2}\" - it cannot be found, or the type contains open " +
                 "parameters (i.e. ContainsGenericParameters returns true).",
                 strExSrc, strFctName, strAppPath);
                System.Windows.Forms.MessageBox.Show(strMessage, "Missing Method",
                 System.Windows.Forms.MessageBoxButtons.OK,
                 System.Windows.Forms.MessageBoxIcon.Error);
            }
            else if (strExType == "System.Reflection.TargetException")
            {
                strMessage = string.Format(
                 "Error in {0}: Unable to invoke the specified function \"{1}\" in the " +
                 "assembly " + "\"{2}\" - it cannot be invoked on the target.",
                 strExSrc, strFctName, strAppPath);
                System.Windows.Forms.MessageBox.Show(strMessage, "Invalid Target",
                 System.Windows.Forms.MessageBoxButtons.OK,
                 System.Windows.Forms.MessageBoxIcon.Error);
            }
            else if (strExType == "System.Reflection.AmbiguousMatchException")
            {
                strMessage = string.Format(
                 "Error in {0}: Unable to invoke the specified function \"{1}\" in the " +
                 "assembly " + "\"{2}\" - - more than one method matches the binding criteria.",
                 strExSrc, strFctName, strAppPath);
                System.Windows.Forms.MessageBox.Show(strMessage, "Invalid Method",
                 System.Windows.Forms.MessageBoxButtons.OK,
                 System.Windows.Forms.MessageBoxIcon.Error);
            }
            else
            {
                strMessage = string.Format(
                 "Error in {0}: An unspecified error occurred when invoking the method " +
                 "\"{1}\" in the assembly \"{2}\".",
                 strExSrc, strFctName, strAppPath);
                System.Windows.Forms.MessageBox.Show(strMessage, "Invalid Method",
                 System.Windows.Forms.MessageBoxButtons.OK,
                 System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Loads the library by exact path. Returns true and fills asm on success; on any exception
        /// it sets bException, shows a message and returns false, leaving asm unchanged.
        /// </summary>
        private bool DNet_LoadAssembly(ref System.Reflection.Assembly asm,
         string strAppPath, ref bool bException)
        {
            bException = false;
            try
            {
                asm = System.Reflection.Assembly.LoadFile(strAppPath);
            }
            catch (Exception Ex)
            {
                bException = true;
                DNet_LoadAssembly_Catch(Ex.Source, Ex.GetType().ToString(), strAppPath);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates the object by its full type name using the type's parameterless constructor.
        /// Returns true only when a non-null object was stored in oXferObj.
        /// </summary>
        private bool DNet_CreateInstance(ref System.Object oXferObj,
         ref System.Reflection.Assembly asm, string strAppPath, string strClassName,
         ref bool bException)
        {
            bException = false;
            try
            {
                bool bIgnoreCase = true;
                // With ignoreCase true, the class name matches regardless of letter case.
                oXferObj = asm.CreateInstance(strClassName, bIgnoreCase);
                // CreateInstance returns null rather than throwing when no type has that name.
                // That case is handled here without setting bException.
                if (oXferObj == null)
                {
                    string strMessage = string.Format(
                     "Error: Could not create a class instance from the assembly " +
                     "\"{0}\". The specified type \"{1}\" is invalid.",
                     strAppPath, strClassName);
                    System.Windows.Forms.MessageBox.Show(strMessage, "Invalid Type",
                     System.Windows.Forms.MessageBoxButtons.OK,
                     System.Windows.Forms.MessageBoxIcon.Error);
                    return false;
                }
            }
            catch (Exception Ex)
            {
                bException = true;
                DNet_CreateInstance_Catch(Ex.Source, Ex.GetType().ToString(),
                 strAppPath, strClassName);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Calls a public instance method by name on oXferObj and returns its result as an int.
        /// Returns -1 when any exception is caught, so a method that itself returns -1 looks the
        /// same to the caller.
        /// </summary>
        private int DNet_InvokeMember(ref System.Type tXferType, ref System.Object oXferObj,
         string strAppPath, string strFctName, string[] strArgs, ref bool bException)
        {
            bException = false;
            int iRetVal = 0;
            try
            {
                // InvokeMethod limits the lookup to methods, and Instance with Public restricts it
                // to public non-static ones.
                System.Reflection.BindingFlags bindingAttr =
                 System.Reflection.BindingFlags.Instance
                 | System.Reflection.BindingFlags.Public
                 | System.Reflection.BindingFlags.InvokeMethod;
                // A null binder selects the default binder, which chooses the overload from the
                // run-time types of the arguments.
                System.Reflection.Binder binder = null;
                // The string[] is passed where object[] is expected through array covariance. The
                // cast needs the method to return a boxed int; a void method gives null and so
                // fails the cast.
                iRetVal =
                 (int)tXferType.InvokeMember(strFctName, bindingAttr, binder, oXferObj, strArgs);
            }
            catch (Exception Ex)
            {
                bException = true;
                DNet_InvokeMember_Catch(Ex.Source, Ex.GetType().ToString(), strAppPath,
                 strFctName);
                return -1;
            }
            return iRetVal;
        }

        /// <summary>
        /// Closing the main form ends the application without any conversion.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Lets the user pick the destination folder. The dialog opens at the path currently in the
        /// text box.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            this.Update();
            folderBrowserDialog1.Description = "Select the CaseWare data directory.";
            folderBrowserDialog1.SelectedPath = txtDestDir.Text;
            DialogResult dr = folderBrowserDialog1.ShowDialog();
            // A cancelled dialog leaves the text box unchanged.
            if (dr == DialogResult.OK)
            {
                txtDestDir.Text = folderBrowserDialog1.SelectedPath;
                this.Update();
            }
        } // end -- void btnBrowse_Click(...)
    } // end class -- public partial class Driver : Form
} // end namespace -- namespace ConvertWorkpapersCS
