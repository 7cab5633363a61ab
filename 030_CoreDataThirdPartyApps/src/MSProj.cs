using System;
using System.IO;
using System.Reflection;
using MSProject;
using Core.Data.Res;

namespace Core.Data.ThirdPartyApps
{
	
	/// <summary>
	/// Wraps a Project COM application; Dispose must run on the creating thread so the message
	/// filter registered in the constructor is revoked there.
	/// </summary>
	public class MSProj : System.IDisposable
	{
		public const string LOG_FILENAME = "MSPROJ.LOG";

		private string _lastErrorMsg = "";
		private MSProject.ApplicationClass _app;
		private MSProject.Projects _projects;
		private MSProject.Project _project;
		private System.IO.StreamWriter _logWriter; 
		private bool _appAlreadyOpen;
		private bool _quitOnEnd;

		public enum ResultEnum {CompleteFailure, Failed, Success};
		
	 
		/// <summary>
		/// Constructor.
		/// </summary>
		public MSProj()
		{
			//Starts up the message filter.
			ComMessageFilter.Register();								
		}
		
		/// <summary>
		/// Finalizer runs pass false and touch nothing, because the COM objects and the log writer
		/// may already be finalized or belong to another thread.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				//Quits the application if QuitOnEnd is true
				if (_quitOnEnd == true)									
					Quit();

				_app = null;
				_projects = null;
				_project = null;
				if (_logWriter != null)
					_logWriter.Close();
				_logWriter = null;
				ComMessageFilter.Revoke();
			}
		}

		/// <summary>
		/// Use this Dispose method instead of C++-style destructor ~MSProj()
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		~MSProj()
		{
			Dispose(false);
		}

		/// <summary>
		/// This tells our class library to close Microsoft Project when our class library
		/// instance terminates.  (Default = false)
		/// </summary>
		public bool QuitOnEnd{
			get
			{
				return _quitOnEnd;
			}
			set{
				_quitOnEnd = value;
			}
		}

		public bool AppAlreadyOpen{
			get
			{
				return _appAlreadyOpen;
			}
		}

		//*************************************************************************
		//  Public.  Returns error message string corresponding to the
		//  last return value of a non-void function.
		//*************************************************************************
		public string LastErrorMsg
		{
			get
			{
				return _lastErrorMsg;
			}
		}

		//*************************************************************************
		//  Public.  Initializes the connection to Project.
		//*************************************************************************
		public bool Init()
		{																		
			bool result = true;

			try{
				_app = new MSProject.ApplicationClass();
				Log("Successfully initialized connection to MS Project.");

				//Remembers whether the application was already visible.
				this._appAlreadyOpen = _app.Visible;
			}
			catch(Exception exception)
			{
				// Includes the full exception text; HandleException then overwrites _lastErrorMsg
				// with the exception text alone.
				_lastErrorMsg = RS.MSP_CONN_FAILED + " " + exception.ToString();
				Log(_lastErrorMsg);
				
				HandleException(exception);
				// Visible is read after creation to tell whether Project was already running for
				// the user, since the COM class can attach to an existing instance.
				result = false;
			}	
			return result;
		}

		//*************************************************************************
		//  Public.  Gets the Projects for the Application.
		//*************************************************************************
		public bool GetProjects()
		{									
			if (_projects != null){
				return true;
			}

			if (_app == null){
				return false;
			}
	
			try{
				//Gets the associated projects.
				_projects = _app.Projects;
			}
			catch(Exception exception){
				HandleException(exception);
				return false;
			}

			return !(_projects == null);
		}

		//*************************************************************************
		//  Public.  Opens the project file specified.
		//*************************************************************************
		public bool OpenProject(string path)
		{
			if (_app == null){
				return false;
			}
			// Opens with all optional arguments left unset and does not open the resource pool, so
			// a shared pool never prompts.
			try{
				//Opens the file.
				_app.FileOpen( 
					path, false,
					null, null, null, null, null, null, null, null, null,
					MSProject.PjPoolOpen.pjDoNotOpenPool,
					null, null, null, null);
			}
			catch(Exception exception){
				HandleException(exception);
				return false;
			}
				
			//Sets the _project member variable to point to the
			//Current active project.
			return GetActiveProject();
		}

		//*************************************************************************
		//  Public.  Gets the active project.
		//*************************************************************************
		public bool GetActiveProject()
		{
			if (_app == null){
				return false;
			}

			try{
				_project = _app.ActiveProject;
			}
			catch(Exception exception){
				HandleException(exception);
				return false;
			}

			return !(_project == null);
		}

		//*************************************************************************
		//  Public.  Adds a project to the application.
		//*************************************************************************
		public bool AddProject()
		{
			if (_app == null){
				return false;
			}

			if (_projects == null){
				if (!GetProjects())
					return false;
			}

			try{
				//Adds a project to the application.
				_project = _projects.Add(null, null, null);
			}
			catch(Exception exception){
				HandleException(exception);
				return false;
			}

			return !(_project == null);
		}

		//*************************************************************************
		//  Public.  Saves the current project.
		//*************************************************************************
		public bool SaveProject(string fullName)
		{
			if (_app == null){
				return false;
			}

			bool result;

			try{
				//Saves the project app.
				Object missing = System.Reflection.Missing.Value;
				result = _app.FileSaveAs(
					//File Name
					fullName,
					//Format
					MSProject.PjFileFormat.pjMPP, 
					missing, missing, missing, missing, missing, missing,
					missing, missing, missing, missing, missing, missing,
					missing, missing, missing, missing, missing);
			}
			catch(Exception exception){
				HandleException(exception);
				return false;
			}
			return result;
		}

		//*************************************************************************
		//  Public.  Makes the application visible/ not visible.
		//*************************************************************************
		public bool MakeVisible(bool visible)
		{
			if (_app == null){
				return false;
			}

			try{
				_app.Visible = visible;
			}
			catch(Exception exception){
				HandleException(exception);
				return false;
			}

			return true;			
		}

		public MSProj.ResultEnum GetTaskIDFromString(string szTaskName, out int taskID)
		{
			MSProject.Task task;
			MSProj.ResultEnum res = GetTask(szTaskName, out task);
			// Gives -1 for both Failed and CompleteFailure; the result value tells them apart.
			taskID = res == MSProj.ResultEnum.Success ? task.UniqueID : -1;

			return res;			
		}



		/// <summary>
		/// Gets the task by string name.
		/// </summary>
		/// <param name="taskName">Name of the task to search for.</param>
		/// <param name="task">Out parameter.  The reference to the MSProject.Task .</param>
		/// <returns>ResultEnum values ( Success if the task was found, Failed, if the task wasn't found, CompleteFailure if there was a system error)</returns>
		private MSProj.ResultEnum GetTask(string taskName, out MSProject.Task task)
		{
			task = null;
			try{
				if (_project == null){
					return MSProj.ResultEnum.CompleteFailure;
				}

				MSProject.Tasks tasks = ((MSProject._IProjectDoc)_project).Tasks;
				// An empty task list counts as CompleteFailure, not as "not found", so callers
				// cannot tell it from a COM error by result alone.
				if (tasks == null || tasks.Count == 0){
					return MSProj.ResultEnum.CompleteFailure;
				}

				System.Collections.IEnumerator taskEnumerator = tasks.GetEnumerator();
				taskEnumerator.Reset();

				while (taskEnumerator.MoveNext()) 
				{
					MSProject.Task current = (MSProject.Task)taskEnumerator.Current;
					// Matching is exact and case-sensitive, and the first task with that name
					// wins; blank rows in Project come back as null and are skipped.
					if (current != null && current.Name == taskName)
					{
						task = current;
						return MSProj.ResultEnum.Success;
					}
				}
			}
			catch(Exception exception){
				HandleException(exception);
				return MSProj.ResultEnum.CompleteFailure;
			}

			return MSProj.ResultEnum.Failed;
		}

		//*************************************************************************
		//  Public.  Sets the predecessor to our given task.
		//*************************************************************************
		public bool SetTaskPredecessor(string taskName, string predecessorName)
		{
			MSProject.Task task, predecessor;
			// Replaces any existing predecessors instead of adding to them; a missing or failing
			// lookup returns false without saying which one failed.
			if (GetTask(taskName, out task) == MSProj.ResultEnum.Success && GetTask(predecessorName, out predecessor) == MSProj.ResultEnum.Success)
			{
				//Set the predecessor to be a string representation of
				//The Unique ID of our predecessor.
				task.Predecessors = predecessor.UniqueID.ToString();
				return true;
			}
			return false;
		}

		//*************************************************************************
		//  Public.  Adds a task to the project's task collection.
		//*************************************************************************
		public bool AddTask(string szTaskName, out int taskID, System.DateTime startDate, int taskMinutes)
		{
			return AddTask(szTaskName, out taskID, startDate, taskMinutes, string.Empty);
		}

		//*************************************************************************
		//  Public.  Adds a task to the project's subTask collection, then sets the
		//  appropriate propertied.
		//*************************************************************************
		public bool AddTask(string szTaskName, out int taskID, System.DateTime startDate, int taskMinutes, string szPredecessors)
		{
			taskID = 0;
			if (_project == null){
				return false;
			}

			try{
				MSProject.Tasks tasks = ((MSProject._IProjectDoc)_project).Tasks;
				if (tasks == null){
					return false;
				}

				MSProject.Task task;
				// Inserts at the end of the list; checked turns an int overflow into an exception
				// caught below.
				task = tasks.Add(szTaskName, checked(tasks.Count+1));
				if (task == null){
					return false;
				}

				//Sets the task start date.
				task.Start = startDate;

				//Sets the taks duration.
				if (taskMinutes >= 0)
					task.Duration = taskMinutes;

				//Adds in the predecessors
				if (szPredecessors != null && szPredecessors.Trim().Length  > 0)
					task.Predecessors = szPredecessors;

				// UniqueID stays stable when tasks are reordered, unlike the row position, so
				// callers should use it for predecessor strings.
				taskID = task.UniqueID;
			}
			catch(Exception exception){
				HandleException(exception);
				return false;
			}
			return true;
		}

		//*************************************************************************
		//  Public.  Quits the application. 
		//*************************************************************************
		public bool Quit()
		{
			if (_app == null){
				return false;
			}
			try{
				//Quits the app.
				_app.Quit(MSProject.PjSaveType.pjPromptSave);
			}
			catch(Exception exception){
				HandleException(exception);
				return false;
			}

			return true;
		}

		//*************************************************************************
		//  Private.  Handles exceptions for all of our methods. 
		//*************************************************************************
		private void HandleException(Exception exception)
		{
			//For most of the exceptions we will be executing,
			//We'll actually get a COM exception.
			System.Runtime.InteropServices.COMException comException =
				exception as System.Runtime.InteropServices.COMException;
			
			//If we indeed have a COMException. we can print out the 
			//HRESULT, for debugging
			if (comException != null){
				int errorCode = comException.ErrorCode;
				// Logs the HRESULT in hex, e.g. -2147023174 is written as 800706ba.
				Log("COM Exception HRESULT: " + Convert.ToString(errorCode, 16));
			}

			//Displays the Exception, in string format.
			_lastErrorMsg = exception.ToString();

			Log(_lastErrorMsg);
		}

		/// <summary>
		/// Writes the given string to the LOG_FILENAME text file in the assembly's directory.
		/// </summary>
		/// <param name="szMessage">The message to write to the log file</param>
		private void Log(string szMessage)
		{
			if (szMessage != null && szMessage.Trim().Length > 0)
			{
				try
				{
					// The writer opens once per instance, overwriting MSPROJ.LOG, and stays open
					// until Dispose; failures are ignored so logging never affects the COM calls.
					if (_logWriter == null)
					{
						string exePath = Assembly.GetExecutingAssembly().Location;
						FileInfo fileInfo = new FileInfo(exePath);

						if (Directory.Exists(fileInfo.DirectoryName))
						{
							_logWriter = new StreamWriter(fileInfo.DirectoryName + "\\" + LOG_FILENAME, false);
						}
					}

					if (_logWriter != null)
					{
						_logWriter.WriteLine(szMessage);
					}
				}
				catch 
				{
				}
			}
		}
	}
}
