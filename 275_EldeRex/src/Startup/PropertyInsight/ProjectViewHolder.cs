/*
 * Holds one row of the property-insight project list. The adapter writes the name and address
 * through set-only properties straight into the two text views and sets EstKey. A tap passes
 * EstKey and the displayed title to the delegate.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Ixrerio.Interface.ITables;

namespace EldeRex.Startup.PropertyInsight
{
    public class ProjectViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        private TextView _title;
        private TextView _subtitle;
        private ProjectSelectedDelegate _onProjectSelected;

        public ProjectViewHolder(ProjectSelectedDelegate onProjectSelected, View projectView) : base(projectView)
        {
            _title = projectView.FindViewById<TextView>(Android.Resource.Id.Text1);
            // Bold sets the project name apart from the address line below it.
            _title.SetTypeface(_title.Typeface, Android.Graphics.TypefaceStyle.Bold);

            _subtitle = projectView.FindViewById<TextView>(Android.Resource.Id.Text2);

            projectView.SetOnClickListener(this);
            _onProjectSelected = onProjectSelected;
        }

        public EstimateKeyPlus EstKey { get; set; }

        public string ProjectName
        {
            set { _title.Text = value; }
        }

        public string Address
        {
            set { _subtitle.Text = value; }
        }

        public void OnClick(View v)
        {
            // The name is read back from the title view, so it is whatever text ProjectName last
            // set.
            _onProjectSelected.Invoke(EstKey, _title.Text);
        }

        public delegate void ProjectSelectedDelegate(EstimateKeyPlus estKey, string projectName);
    }
}
