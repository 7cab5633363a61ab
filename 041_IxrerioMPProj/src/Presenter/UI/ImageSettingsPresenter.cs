/*
 * Edits the user's default annotation style, the export-with-annotations flag and a display name,
 * all stored in the EstData user last-used state. The style Annotation is built lazily from the
 * stored settings, writing defaults into them if none exist, and it reaches storage only when
 * SaveAnnotationSettings is called. Choosing a StrokeThickness preset pushes its value into that
 * Annotation.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Core.Interface.ITables;
using Core.Sys;
using Jalterel.Core.Calculations;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.Proj.Model.UI;
using System.Linq.Expressions;
using System.Collections.Generic;
using SysMath = Jalterel.Core.Calculations.SysMath;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.MP.Proj.Presenter.UI
{
	public class ImageSettingsPresenter : INotifyPropertyChangedHandler, INotifyPropertyChanged
	{
		private Annotation _currAnnotation;
		private Presenter.UI.StrokeThickness _strokeThickness;

		public Ixrerio.Busi.EstimateData.EstData EstData { get; private set; }
		/// <summary>
		/// Cached after the first read. A nonzero stored thickness selects the matching preset, so
		/// a stored 3 selects the 3px entry. A zero leaves it unset until the StrokeThickness
		/// getter picks the first preset.
		/// </summary>
		public Annotation Annotation
		{
			get
			{
				if (this._currAnnotation != null)
				{
					return this._currAnnotation;
				}

				var settings = this.EstData.Xm8State.UserLastUsed;
				if (!settings.HasAnnotationSettings)
				{
					settings.AnnotationSettings = AnnotationModel._defaultPropertySettings.FillAnnotationDoc(new Core.Data.AnnotationDoc());
				}
				this._currAnnotation = new Annotation(settings.AnnotationSettings);
				if (!SysMath.DoubleEQ(this._currAnnotation.StrokeThickness, 0d))
				{
					this.StrokeThickness = StrokeThicknessCollection.FirstOrDefault(thickness =>
					    SysMath.DoubleEQ(thickness.Thickness, this._currAnnotation.StrokeThickness));
				}
				return _currAnnotation;
			}

		}

		public bool ExportWithAnnotations
		{
			get { return this.EstData.Xm8State.UserLastUsed.ExportWithAnnotations; }

			set { this.EstData.Xm8State.UserLastUsed.ExportWithAnnotations = value; }
		}

		public string DisplayName { get { return this.EstData.Xm8State.UserLastUsed.DefaultTakenBy; }
		            set { this.EstData.Xm8State.UserLastUsed.DefaultTakenBy = value; } }

		public static ICollection<StrokeThickness> StrokeThicknessCollection { get { return AnnotationPresenter.StrokeThicknessCollection; } }
		public ICollection<string> FontCollection { get { return Annotation.FontCollection; } }

		/// <summary>
		/// The first read selects the first preset through the setter, which also writes thickness
		/// 1 into Annotation.
		/// </summary>
		public Presenter.UI.StrokeThickness StrokeThickness
		{
			get { return this._strokeThickness ?? (this.StrokeThickness = StrokeThicknessCollection.First()); }
			set
			{
				this._strokeThickness = value;
				this.Annotation.StrokeThickness = this._strokeThickness.Thickness;
				this.OnChange(() => this.StrokeThickness);
			}
		}

		public ImageSettingsPresenter(EstData estData)
		{
			this.EstData = estData;
		}

		/// <summary>
		/// Copies the edited style into a new doc and replaces the stored settings with it.
		/// </summary>
		public void SaveAnnotationSettings()
		{
			this.EstData.Xm8State.UserLastUsed.AnnotationSettings = this.Annotation.FillAnnotationDoc(new Core.Data.AnnotationDoc());
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public virtual void OnChange(string propertyName)
		{
			PropertyChangedEventHandler eventHandler = this.PropertyChanged;
			if (eventHandler != null)
			{
				eventHandler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public void OnChange<T>(Expression<Func<T>> propertyExpression)
		{
			((INotifyPropertyChangedHandler)this).OnChange(propertyExpression);
		}
	}
}
