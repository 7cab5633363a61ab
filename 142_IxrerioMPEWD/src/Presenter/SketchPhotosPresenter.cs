using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Core.Sys;

using Ixrerio.MP.Proj;
using Ixrerio.Busi;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.QualityReviewWizard;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Contact;

namespace Ixrerio.MP.EWD.Presenter
{
/// <summary>
/// Provides support for business logic interacting with the SketchPhotos View.
/// </summary>
	public class SketchPhotosPresenter : Presenter<SketchPhotosModel>
	{
		#region Actions from VIEW
		public event Action<uint> InsertAsUnderlay;
		public event Action<uint> ImageSelected;
		public event Action<uint> InsertAsReference;
		#endregion

		public event Action<int> PreImageDelete;
		public event Action<int> PostImageDelete;

		/// <summary>Initializes a new instance of the SketchPhotosPresenter class.</summary>
		public SketchPhotosPresenter( [NotNull] SketchPhotosModel model )
			: base( model )
		{
			// The model is initialised here, before any of the presenter's properties are read.
			model.Init( );
		}

		public override void Initialized( )
		{
		}

		#region Properties
		[NotNull]
		public ObservableCollection< PhotoObject > ImageList
		{
			get { return ( _model.ImageList ); }
		}

		public Boolean InAerialSketch
		{
			get
			{
				return ( _model.InAerialSketch );
			}
			set
			{
				_model.InAerialSketch = value;
				OnChange( "InAerialSketch" );
			}
		}

		public Boolean CanInsertImageUnderlay
		{
			get
			{
				return ( _model.CanInsertImageUnderlay );
			}
			set
			{
				_model.CanInsertImageUnderlay = value;
				OnChange( "CanInsertImageUnderlay" );
			}
		}

		public int SelectedImageID
		{
			get
			{
				return ( _model.SelectedImageID );
			}
			set
			{
				// Unlike the other setters, this one raises no change notification.
				_model.SelectedImageID = value;
			}
		}

		#endregion

		#region Methods
		public void InsertAsUnderlayClicked( uint id )
		{
			if( InsertAsUnderlay != null )
				InsertAsUnderlay( id );
		}

		public void OnImageSelected( uint id )
		{
			// The selection is stored as int so that -1 can stand for no selection, while the view
			// reports IDs as uint.
			SelectedImageID = (int)id;
			if( ImageSelected != null )
				ImageSelected( id );
		}

		public void OnInsertAsReference( uint id )
		{
			if( InsertAsReference != null )
				InsertAsReference( id );
		}

		public void DeleteImage( )
		{
			// -1 marks that no image is selected, so there is nothing to delete.
			if( SelectedImageID == -1 ) return;
			
			PhotoObject photoObject = GetPhotoById( _model.SelectedImageID );
			// If no image matches the selected ID, no confirmation is shown and nothing is
			// deleted.
			if( photoObject != null )
				AskYesNoQuestion( Ixrerio.Data.Res.RS.XC_CM_BWKST_DEL_CONFIRM( photoObject.Title ), DeleteConfirm_WindowClosed );			
		}

		public void DeleteConfirm_WindowClosed( Boolean deleteConfirmed )
		{
			// A "no" answer leaves both the image list and the selection unchanged.
			if( deleteConfirmed == false ) return;

			RemoveSelectedImage( );

			// The selection is cleared only after removal, because RemoveSelectedImage reads
			// SelectedImageID throughout.
			_model.SelectedImageID = -1;
			// A change is raised on ImageList so that the view rebinds to the updated list.
			OnChange( ()=> ImageList );
		}

		public void RemoveSelectedImage( )
		{
			// Only positive IDs are removed; zero and negative IDs return here without raising
			// either delete event.
			if( SelectedImageID <= 0 ) return;

			// pre-delete
			if( PreImageDelete != null ) PreImageDelete( SelectedImageID );

			// remove the object
			_model.EstData.Images.Remove( SelectedImageID );

			// post-delete
			if( PostImageDelete != null ) PostImageDelete( SelectedImageID );

			// Remove image from views list
			for( int i = 0; i < ImageList.Count; ++i )
			{
				if( ImageList[ i ].ID == SelectedImageID )
					ImageList.RemoveAt( i );
			}
		}

		/// <summary>Will search the list of images for an image with the specified ID.</summary>
		/// <returns>An image with the specified ID, or null if is doesn't exist.</returns>
		[CanBeNull]
		public PhotoObject GetPhotoById( int id )
		{
			return ( _model.GetPhotoById( id ) );
		}
		
		/// <summary>Initiates loading of photo data, using the specified introduction as ID.</summary>
		public void LoadPhotoAsync( int imageID, Action<PhotoObject> onComplete )
		{
			String projCode = _model.EstData.Info.ProjCode;
			String profileCode = _model.EstData.Info.ProfileCode;
			SysAction.RunAction( onComplete, _model.GetPhotoById( imageID ) );
		}

		/// <summary>
		/// When tags are added or removed, refreash the list of photos
		/// </summary>
		public void RefreshImages( )
		{
			_model.RefreshImages( );
			OnChange( ( ) => ImageList );
		}
		#endregion

		#region Actions from Model
		public Action<String, String, int, ProjImageDoc, Action<Boolean>> LoadImageFromTable;
		#endregion
	}
}
