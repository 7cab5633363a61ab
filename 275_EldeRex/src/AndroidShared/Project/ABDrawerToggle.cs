/*
 * Keeps the navigation drawer in step with the hosting activity. On open it tells the optional
 * listener, asks an edit-project activity to refresh its total and hides the soft keyboard. On
 * close it tells the listener and reports any view change left in the drawer view's Tag.
 */
using Android.App;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using EldeRex.AndroidShared.Activities;

namespace EldeRex.AndroidShared.Project
{
  public class ABDrawerToggle : ActionBarDrawerToggle
  {
    /// <summary>
    /// Cleared by OnDestroy; every use below goes through null-conditional access, so later drawer
    /// events skip the activity work.
    /// </summary>
    private XactActivity _activity;
    private IOnDrawerStateChanged _drawerStateChangedListener;

    public ABDrawerToggle(XactActivity activity, DrawerLayout drawerLayout, Toolbar toolbar,
      int openDescription, int closeDescription)
      : base(activity, drawerLayout, toolbar, openDescription, closeDescription)
    {
      _activity = activity;
    }

    public void OnDestroy()
    {
      _activity = null;
    }

    public override void OnDrawerOpened(View drawerView)
    {
      _drawerStateChangedListener?.OnDrawerOpened();
      (_activity as BaseEditProjectActivity)?.RefreshTotal();

      var imm = (_activity?.GetSystemService(Activity.InputMethodService) as InputMethodManager);
      imm?.HideSoftInputFromWindow(drawerView.WindowToken, HideSoftInputFlags.None);

      base.OnDrawerOpened(drawerView);
    }

    public override void OnDrawerClosed(View drawerView)
    {
      _drawerStateChangedListener?.OnDrawerClosed();

      // The Tag is cleared after reporting, so the same change is not reported again on a later
      // close.
      if (drawerView.Tag != null)
      {
        (_activity as BaseEditProjectActivity)?.NotifyViewChange(drawerView.Tag.ToString());
        drawerView.Tag = null;
      }
      base.OnDrawerClosed(drawerView);
    }

    public void SetOnDrawerStateChangedListener(IOnDrawerStateChanged listener)
    {
      _drawerStateChangedListener = listener;
    }

    public interface IOnDrawerStateChanged
    {
      void OnDrawerOpened();

      void OnDrawerClosed();
    }
  }
}
