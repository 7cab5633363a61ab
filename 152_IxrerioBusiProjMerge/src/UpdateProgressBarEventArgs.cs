using System;
namespace Ixrerio.Busi.ProjMerge
{
 /// <summary>
   /// UpdateProgressBarEventArgs used in merge functions to update the progress bar
   /// on the screen. The correct procedure for implementing a progressbar is...
   /// 
   /// 1. Before using the progressbar, set it to zero using progressbar.Value = 0.
   /// 2. This exposes a handler to the OnUpdateProgressBar method of the caller.
   /// 3. On the first call, set the progressbar.Maximum = args.TotalSteps and
   ///    progressbar.Value = args.CurrentStep.  Set the label.Text = args.Message.
   /// 4. On subsequent calls set the progressbar.Value = args.CurrentStep and
   ///    optionally change the Message.
   /// </summary>
   public class UpdateProgressBarEventArgs : EventArgs
   {
       /// <summary>
       /// An instance built with the empty constructor leaves both counts at zero and the message
       /// null until they are set.
       /// </summary>
       private int _totalSteps;
       private int _currentStep;
       private string _message;

       /// <summary>
       /// No range check is made here, so a current step above the total or a negative value is
       /// passed on unchanged.
       /// </summary>
       public UpdateProgressBarEventArgs(int currentStep, int totalSteps, string message)
       {
           _totalSteps = totalSteps;
           _currentStep = currentStep;
           _message = message;
       }
       /// <summary>
       /// empty constructor.
       /// </summary>
       public UpdateProgressBarEventArgs()
       {
       }
       /// <summary>
       /// Get or Set the Total Number of Steps in the process.
       /// </summary>
       public int TotalSteps
       {
           get { return _totalSteps; }
           set { _totalSteps = value; }
       }
       /// <summary>
       /// Return or Set the current step in the merge process.
       /// </summary>
       public int CurrentStep
       {
           get { return _currentStep; }
           set { _currentStep = value; }
       }
       /// <summary>
       /// Get or Set the message to display while the Merge process occurs.
       /// </summary>
       public string Message
       {
           get { return _message; }
           set { _message = value; }
       }
   }
}
