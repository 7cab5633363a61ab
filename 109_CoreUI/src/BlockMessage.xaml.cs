/*
 * Shows a titled message window whose lines come from SetData. Each string becomes a hyperlink, a
 * bold run or a plain run in _messageText, and each is followed by a line break. Clicking a
 * hyperlink opens its address through Process.Start, and OnClosed detaches those click handlers
 * again. The caller reads DontCheckAgain after the window closes. The check box is hidden when no
 * caption is given for it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using Telerik.Windows.Controls;
using Core.Sys;

namespace Core.UI
{
  /// <summary>
  /// Interaction logic for BlockMessage.xaml
  /// </summary>
  public partial class BlockMessage : UIWindowBase
  {
    public BlockMessage()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Walks the inlines that SetData added. Only Hyperlink entries carry a handler, so the as-cast
    /// skips runs, bold runs and line breaks.
    /// </summary>
    protected override void OnClosed(EventArgs e)
    {
      foreach(Inline o in _messageText.Inlines)
      {
        Hyperlink hypeLink = (o as Hyperlink);
        if(hypeLink != null)
        {
          hypeLink.RequestNavigate -= this.link_RequestNavigate;
        }
      }

      base.OnClosed(e);
    }

    /// <summary>
    /// Inlines are appended and never cleared, so a second call adds the new lines after the
    /// earlier ones.
    /// </summary>
    public void SetData(string title, string desc, List<string> message, string notAgain, string buttonText)
    {
      this.Title = title;
      _description.Text = desc;
      if ( string.IsNullOrEmpty(notAgain) )
      {
        _dontCheckAgain.Visibility = Visibility.Collapsed;
      }
      else
      {
        _dontCheckAgain.Content = notAgain;
        _dontCheckAgain.Visibility = Visibility.Visible;
      }
      this._closeBtn.Content = buttonText;

      foreach(string s in message)
      {
        Run r = new Run(s);
        // The prefix test is case-sensitive, so "HTTP:..." stays plain text. new Uri throws
        // UriFormatException if the string is not a valid absolute URI.
        if(s.StartsWith("http:") || s.StartsWith("ftp:") || s.StartsWith("https:"))
        {
          Hyperlink link = new Hyperlink(r);
          link.NavigateUri = new Uri(s);
          link.RequestNavigate += this.link_RequestNavigate;

          _messageText.Inlines.Add(link);
        }
        else if(s.StartsWith("<b>"))
        {
          // Drops the three-character "<b>" marker, so "<b>Note" shows Note in bold.
          r.Text = r.Text.Substring(3);
          Bold bold = new Bold(r);
          _messageText.Inlines.Add(bold);
        }
        else
        {
          _messageText.Inlines.Add(r);
        }
        _messageText.Inlines.Add(new LineBreak());
      }
    }

    private void link_RequestNavigate(object sender, RequestNavigateEventArgs e)
    {
      try
      {
        // The absolute address is handed to Process.Start, and ErrorDialog asks the system to show
        // its own error box if the target cannot be started. Any exception is caught and ignored,
        // which leaves e.Handled false.
        ProcessStartInfo startInfo = new ProcessStartInfo(e.Uri.AbsoluteUri);
        startInfo.ErrorDialog = true;
        Process.Start(startInfo);
        e.Handled = true;
      }
      catch(System.Exception)
      { }
    }
    
    void _closeBtn_Click(object sender, RoutedEventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// A null IsChecked (indeterminate) counts as unchecked.
    /// </summary>
    public bool DontCheckAgain { get { return this._dontCheckAgain.IsChecked ?? false; } }
  }
}
