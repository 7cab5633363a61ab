using System;
using System.Windows.Forms;

using Core.Sys;

namespace XV.UI
{
    /// <summary>
    /// The user-defined features section of a valuation page: the UserDefinedFeature list, loaded from and saved to the
    /// XV document's AddFeatures. Written from its callers (CommonFixtures, 097's AdditionalFeatures); no part holds it.
    /// Loading and saving follow 046's UserDefinedFeatureMHSection, the same section for manufactured homes.
    /// </summary>
    public class UserDefinedFeatureSection : UserControl
    {
        private const int EMPTY_HEIGHT = 40;

        private XVData _pXVData;
        private XVWriter _pXVWrit;
        private bool _onLoad;

        /// <summary>The list itself (callers set AllowNegative on it).</summary>
        public readonly UserDefinedFeature _userDefinedFeature = new UserDefinedFeature();

        public UserDefinedFeatureSection()
        {
            _userDefinedFeature.Dock = DockStyle.Fill;
            Controls.Add(_userDefinedFeature);
            Height = EMPTY_HEIGHT;
            // The section grows and shrinks with its list.
            _userDefinedFeature.SizeChanged += (s, e) => Height = _userDefinedFeature.Height;
            _userDefinedFeature.UserDefinedFeatureChanged += (s, e) => { if (!_onLoad) _pXVWrit.SetChanged(); };
        }

        public void Initialize(XVData xvData, XVWriter xvWrit)
        {
            _pXVData = xvData;
            _pXVWrit = xvWrit;
        }

        /// <summary>Shows the stored features, below an empty add row.</summary>
        public void LoadData()
        {
            _onLoad = true;
            using (new WaitIndicator())
            {
                _userDefinedFeature.AddUserDefinedFeatureItem(new UserDefinedFeatureItem());

                Ixrerio.Data.ProjDoc.XVAddFeaturesDoc features = _pXVData.NewXVDoc.AddFeatures;
                Ixrerio.Data.ProjDoc.XVAddFeatureDoc feature;
                bool first = true;
                if (features.GetFirst(out feature))
                {
                    do
                    {
                        _userDefinedFeature.AddUserDefinedFeatureItem(feature.Feature, feature.Feature,
                            feature.Count.ToString(), feature.Amount, first);
                        first = false;
                    }
                    while (features.GetNext(ref feature));
                }

                _pXVData.PutUserDefinedFeaturesSectionSeen(true);
                _userDefinedFeature.SetEnabled(!_pXVWrit.IsReadOnly);
            }
            _onLoad = false;
        }

        /// <summary>Clears the list from the screen.</summary>
        public void ClearData()
        {
            _userDefinedFeature.ClearUserDefinedFeature();
            Height = EMPTY_HEIGHT;
        }

        /// <summary>Replaces the stored features with the rows that have a feature text.</summary>
        public void SaveData(bool clearPicklists)
        {
            using (new WaitIndicator())
            {
                Ixrerio.Data.ProjDoc.XVAddFeaturesDoc features = _pXVData.NewXVDoc.AddFeatures;
                int stored = features.Count;
                for (int i = 0; i < stored; i++)
                {
                    Ixrerio.Data.ProjDoc.XVAddFeatureDoc old = new Ixrerio.Data.ProjDoc.XVAddFeatureDoc();
                    features.Get(0, ref old);
                    features.Remove(old);
                }

                for (int i = 0; i < _userDefinedFeature.Count; i++)
                {
                    string text = _userDefinedFeature.GetFeatureText(i);
                    if (text.Length == 0)
                        continue;
                    Ixrerio.Data.ProjDoc.XVAddFeatureDoc feature = new Ixrerio.Data.ProjDoc.XVAddFeatureDoc();
                    feature.Feature = text;
                    feature.Count = _userDefinedFeature.GetFeatureCount(i);
                    feature.Amount = _userDefinedFeature.GetFeatureAmount(i);
                    features.Add(feature);
                }

                if (clearPicklists)
                    ClearData();
            }
        }
    }
}
