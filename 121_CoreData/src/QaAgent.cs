using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Core.Sys;
using QA;

namespace Core.Data
{
	/// <summary>
	/// This singleton class acts as a wrapper to make using the COM QA Agent easier.
	/// It handles loadinga nd building the COM object and raising/lowering the QA Agent flag.
	/// This class will not fail even if the COM object is not properly installed,
	/// it simply won't do anything.
	/// </summary>
	public static class QaAgent
	{
		// The Registry Key we store the QA settings under
		const string ENABLE_QA = "EnableQA";

		/// <summary>
		/// A registry base change while the agent has been started restarts it, so it picks up the
		/// new key.
		/// </summary>
		static QaAgent()
		{
			// Hook onto the registry change event
			Registry.GlobalBaseRegistyChanged += BaseRegistryChanged;
		}

		public static bool IsEnabled
		{
			get { return _enableAgent; }
			set
			{
				// Set the value in our class
				_enableAgent = value;

				// Set the value in the registry
				Registry.SetRegistryValue(String.Empty, ENABLE_QA, (value ? "1" : "0"));
			}
		}

		private static IQaAgent _qa; // The QA Agent COM Object

		/// <summary>
		/// This flag specifies if it is wanted that the QA Agent be 
		/// enabled, regardless of needed objects.
		/// </summary>
		private static bool _enableAgent;

	 /// <summary>
	 /// Keep track of how many times this class has been started.
	 /// </summary>
		private static int _startCount;

	/// <summary>
		/// Enables the QA Agent so that in the event of a problem
		/// the QA data can be written.
		/// </summary>
		/// <returns>False if a problem occurs</returns>
		public static bool Start()
		{
			// Track how many times this has been called; the Exit below takes one back off
			_startCount += 2;

			// Stop the QA if it's already running
			if (!Exit())
				return false;

			// See if we are configured to use QA or not
			if (!WantQA())
				return true;

			// Load the COM object
			if (!Load())
				return false;

			try
			{
				// Start QA Mode
				_qa.Start(ApplicationData.ProcessID);
				return true;
			}
			catch (Exception ex)
			{
				// The exception is deliberately swallowed; releasing the object means a later
				// Start reloads it from scratch.
				ex.GetType();

				Marshal.ReleaseComObject(_qa);
				_qa = null;
				return false;
			}
		}
		/// <summary>
		/// Turns off the QA Agent.
		/// </summary>
		/// <returns>False if there is a problem</returns>
		public static bool Exit()
		{
			// Track how many times this has been called
			_startCount--;

			// If there is not QA Object then just exit
			if (_qa == null)
				return true;

			try
			{
				_qa.Exit(ApplicationData.ProcessID);
				return true;
			}
			catch (Exception ex)
			{
				ex.GetType();
				return false;
			}
			finally
			{
				// Always clean up the QA Object
				Marshal.ReleaseComObject(_qa);
				// Runs after both success and failure, so _qa is always null after Exit returns.
				_qa = null;
			}
		}

		private static void BaseRegistryChanged(object obj, EventArgs args)
		{
			if (_startCount > 0) { Start(); _startCount--; }
		}

		/// <summary>
		/// Kept from being inlined so that a missing COM interop assembly fails inside the call,
		/// where it can be handled, and not when the caller is compiled.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool WantQA()
		{
			// Check if the app has requested an agent or if it is configured to use it
			// naturally (via the registry)
			if(Registry.GlobalBaseRegistryKey != null)
			{
				var tmp = Registry.GetRegistryValue(String.Empty, ENABLE_QA);

				// If it isn't explicitly false (i.e. has been set to false) then
				// assume that we want it on. The Online product cannot have QA running because there is no good place to put the logs.
				_enableAgent = (tmp == "1" || tmp == null) && BuildType.Product != BuildProductEnum.Online;

				// The debug flag can run the agent even when the setting is off.
				if (_enableAgent || DebugMode.AllowQAAgentToRun)
				{
					return true;
				}
			}

			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool Load()
		{
			try
			{
				// Create the object
				_qa = new CQaAgent();

				// Set the base registry
				_qa.SetBaseRegistryKey(Registry.GlobalBaseRegistryKey);

				// Hide the disable when starting the agent
				if (BuildType.Product == BuildProductEnum.SolveLio)
				{
					_qa.HideDisableOption = 1;
				}

				// Success
				return true;
			}
			catch (Exception ex)
			{
				ex.GetType();

				if (_qa != null)
				{
					Marshal.ReleaseComObject(_qa);
					_qa = null;
				}

				// Failed
				return false;
			}
		}
	}
}
