/*
 * Holds the question text for an update prompt and whether its later option shows: hideLater true
 * collapses it, and false leaves it visible.
 */
namespace Core.MP.XactNet.Model
{
  using System.Windows;

  using Core.Sys;

  public class UpdateAvailableModel : IModel
  {
    [ NotNull ]
    public string QuestionText { get; private set; }
    [ NotNull ]
    public Visibility LaterVisibility { get; private set; }

    public UpdateAvailableModel( [ NotNull ] string question, bool hideLater )
    {
      this.QuestionText = question;
      this.LaterVisibility = hideLater ? Visibility.Collapsed : Visibility.Visible;
    }
  }
}
