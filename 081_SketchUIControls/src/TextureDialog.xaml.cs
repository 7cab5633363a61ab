/*
 * Dialog for picking a texture ID from a tree. The top level holds a None node and one node for
 * each predefined category; a category's children load on demand. Texture data comes back through
 * callbacks from TextureCategory.GetTextureIDs and SketchTexture.GetTexture, so the selection and
 * preview are updated inside those callbacks while the busy indicator is shown. Initialize must
 * run first: it stores the host, builds the categories and selects the starting texture. An ID
 * whose category is not found sets the selection to None and the ID to 0.
 */
using System.Windows;
using System.Diagnostics.CodeAnalysis;
using System;
using Core.UI;
using Sketch.Interface;
using Telerik.Windows.Controls;
using Sketch.Sys;
using Sketch.Busi.Render2D;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Sketch.Data.Res;

namespace Sketch.UI.Controls
{
	public partial class TextureDialog : UIWindowBase
	{
		IHost _iHost;
		/// <summary>
		/// 0 means None: selection and preview code set it to 0 when None is picked or a texture
		/// cannot be shown.
		/// </summary>
		int _textureID;
		RadTreeViewItem _noneNode;
		
		public TextureDialog()
		{
			InitializeComponent();
			_busyIndicator.BusyContent = Core.Data.Res.RS.PLEASE_WAIT;
			Title = RS.TEXTURES;
			MatTextureLbl.Content = RS.MATERIAL_TEXTURES;
			TexturePrevLbl.Content = RS.TEXTURE_PREVIEW;
			SelTextureLbl.Content = RS.SELECTED_TEXTURE;
		}

		public void Initialize(IHost iHost, int textureID)
		{
			_iHost = iHost;
			LoadPredefinedTextureCategories();
			_busyIndicator.IsBusy = true;
			// The busy indicator stays on until the starting texture's preview has been shown.
			SetTextureIndex(textureID, (texture) =>
			{
				ShowTexture(texture);
				_busyIndicator.IsBusy = false;
			});
		}

		public int TextureID
		{
			get { return _textureID; }
			set
			{
				_textureID = value;
				// Texture not loaded yet. Save pending value.
				if (_iHost != null)
				{
					// Once a host exists, the tree selection and preview are synced to the new ID
					// through the same callback path as Initialize.
					_busyIndicator.IsBusy = true;
					SetTextureIndex(_textureID, (texture) =>
					{
						ShowTexture(texture);
						_busyIndicator.IsBusy = false;
					});
				}
			}
		}

		private void LoadPredefinedTextureCategories()
		{
			_noneNode = new RadTreeViewItem();
			_noneNode.Header = RC.GetStr("NONE_LT_GT");
			_noneNode.Tag = TextureCategory.TextureCategoryID.NONE;
			_textureTv.Items.Add(_noneNode);
			// Categories are the enum values from HEIGHT_FT up to, but not including,
			// USER_DEFINED. Each root starts with no children and is marked load-on-demand, so
			// expanding it raises LoadOnDemand.
			for (int index = (int)TextureCategory.TextureCategoryID.HEIGHT_FT; index < (int)TextureCategory.TextureCategoryID.USER_DEFINED; ++index)
			{
				TextureCategory cat = new TextureCategory((TextureCategory.TextureCategoryID)index, _iHost);
				RadTreeViewItem textureRoot = new RadTreeViewItem();  // Textures root node
				textureRoot.Header = cat.UIName;                 // set header as category
				textureRoot.IsLoadOnDemandEnabled = true;
				// set the node tag
				textureRoot.Tag = cat.CategoryID;
				_textureTv.Items.Add(textureRoot);
			}
		}

		//  settingTextureID is the ID of the texture node for which the UI expands to.
		private void LoadPredefinedTextures(RadTreeViewItem node, int settingTextureID, Action<RadTreeViewItem> complete)
		{
			TextureCategory cat = new TextureCategory((TextureCategory.TextureCategoryID)node.Tag, _iHost);
			// complete fires from a texture callback when that child matches settingTextureID or
			// is the last child. It also fires after the loop if it has not fired by then, which
			// covers a null or empty ids.
			cat.GetTextureIDs(ids =>
			{
				bool completeCalled = false;
				if (ids != null)
				{
					for (int index = 0; index < ids.Length; ++index)
					{
						RadTreeViewItem childNode = new RadTreeViewItem();  // Each Child Node
						node.Items.Add(childNode);
						// A for-loop variable is shared by all iterations, so the texture callback
						// captures this per-iteration copy instead.
						int id = index;
						SketchTexture.GetTexture(ids[index], _iHost, (loadTexture =>
						{
							BitmapImage img = ImageHelper.ConvertByteArrayToBitmapImage(loadTexture.Texture);
							if (img != null)
							{
								childNode.DefaultImageSrc = img;             // set node image as other node image                       
							}
							childNode.Header = loadTexture.UIName;    // set header as texture name
							// The Tag holds the texture ID, which SetTextureIndex and
							// TextureTv_Selected later read back as an int.
							childNode.Tag = loadTexture.ID;

							// Call callback on last item or when value matches the setting ID value
							// There's a chance the value will not be found. No matter. We just need to call back eventually to the top of the stack.
							if (!completeCalled)
							{
								// For ids {5, 9, 12} and settingTextureID 9, this fires when the
								// second child loads; with settingTextureID 0 it fires when the
								// third (last) child loads.
								if (ids[id] == settingTextureID || id == ids.Length - 1)
								{
									completeCalled = true;
									complete(node);
								}
							}
						}));
					}
				}
				// Call callback regardless
				if (!completeCalled)
				{
					complete(node);
				}
			});
		}

		private void SetTextureIndex(int textureID, Action<SketchTexture> complete)
		{
			// The texture is looked up first, because its CategoryID decides which root node must
			// hold it.
			SketchTexture.GetTexture(textureID, _iHost, (loadedTexture =>
			{
				// find cat node value
				for (int i = 0; i < _textureTv.Items.Count; i++)
				{
					RadTreeViewItem node = (RadTreeViewItem)_textureTv.Items[i];
					// Every root's Tag is a category enum, including the None node's NONE, so this
					// cast works for all top-level items.
					if ((TextureCategory.TextureCategoryID)node.Tag == loadedTexture.CategoryID)
					{
						RadTreeViewItem categoryNode = (RadTreeViewItem)_textureTv.Items[i];
						// A category with no children has not been loaded yet. Its textures are
						// loaded first, with textureID as the target, and the matching child is
						// selected afterwards.
						if (categoryNode.Items.Count == 0)
						{
							// Expand category node to get children
							LoadPredefinedTextures(categoryNode, textureID, loadedNode => 
							{
								SetTextureIndex(categoryNode, loadedTexture, textureID);
								complete(loadedTexture);
							});
						}
						else
						{
							SetTextureIndex(categoryNode, loadedTexture, textureID);
							complete(loadedTexture);
						}
						return;
					}
				}
				// Did not find value, set to None
				_textureTv.SelectedItem = _noneNode;
				_textureID = 0;
				complete(null);
			}));
		}

		private void SetTextureIndex(RadTreeViewItem categoryNode, SketchTexture tex, int textureID)
		{
			// The category is expanded so the selected child can be scrolled into view.
			if (!categoryNode.IsExpanded)
			{
				categoryNode.ExpandAll();
			}			
			for (int j = 0; j < categoryNode.Items.Count; j++)
			{
				RadTreeViewItem n = (RadTreeViewItem)categoryNode.Items[j];
				// Children whose texture callback has not run yet still have a null Tag and are
				// skipped.
				if (n.Tag != null && (int)n.Tag == tex.ID)
				{
					if (categoryNode.Items[j] is RadTreeViewItem node)
					{
						_textureTv.SelectedItem = node;
						node.BringIntoView();
					}
					// The ID is stored only on a match; if no child matches, selection and
					// _textureID stay as they were.
					_textureID = textureID;
					return;
				}
			}
		}

		private void ShowTexture(SketchTexture texture)
		{
			BitmapImage img = texture != null ? ImageHelper.ConvertByteArrayToBitmapImage(texture.Texture) : null;
			// A texture is shown if its image converts, or if the ID is 0 (the None entry, which
			// may have no image). Any other case falls back to None and sets the ID to 0.
			if (texture != null && (img != null || _textureID == 0))
			{
				_textureImg.Source = img;
				_textureNameLbl.Content = texture.UIName;
			}
			else
			{
				_textureID = 0;
				_textureImg.Source = null;
				_textureNameLbl.Content = _noneNode.Header;
			}
		}

		private void TextureTv_Selected(object sender, Telerik.Windows.RadRoutedEventArgs e)
		{
			RadTreeView tv = (RadTreeView)sender;
			RadTreeViewItem node = (RadTreeViewItem)tv.SelectedValue;
			// Among top-level nodes only None changes the ID; selecting a category root keeps the
			// previous ID, and its preview is shown again.
			if (node.Parent is RadTreeView)
			{
				if ((TextureCategory.TextureCategoryID)node.Tag == TextureCategory.TextureCategoryID.NONE)
				{
					_textureID = 0;
				}
			}
			else
			{
				_textureID = (int)node.Tag;
			}
			// 0 if the None node is selected
			SketchTexture.GetTexture(_textureID, _iHost, (texture =>
			{
				ShowTexture(texture);
			}));
		}

		#region Event Handlers
		private void _btnOK_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
			Close();
		}

		private void _btnCancel_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
			Close();
		}

        private void _textureTv_LoadOnDemand(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
			if (e.Source is RadTreeViewItem node )
			{
				_busyIndicator.IsBusy = true;
				// Passing 0 as the target means completion usually fires on the last child.
				// IsLoadingOnDemand is then cleared so the tree stops showing the node as loading.
				LoadPredefinedTextures(node, 0, loadedNode =>
				{
					loadedNode.IsLoadingOnDemand = false;
					_busyIndicator.IsBusy = false;
				});
			}
		}
        #endregion Event Handlers
    }
}
