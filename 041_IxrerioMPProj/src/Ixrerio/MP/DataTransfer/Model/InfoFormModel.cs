/*
 * Carries a title and a body text for an information form as an IModel; the constructor sets both
 * once and their setters are private, so the model cannot be changed after construction.
 */
using System;
using Core.Sys;
using Core.MP.ViewModel;

namespace Ixrerio.MP.DataTransfer.Model
{
    public class InfoFormModel : IModel
    {
        //-----------------------------------------------------------
        //  Properties
        //-----------------------------------------------------------
        public String Title { get; private set; }

        public String Text { get; private set; }

        //-----------------------------------------------------------
        //  Construction
        //-----------------------------------------------------------
        public InfoFormModel(String title, string text)
        {
            this.Title = title;
            this.Text = text;
        }
    }
}
