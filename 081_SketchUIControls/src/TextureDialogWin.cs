/*
 * Shows a modal picker that lists texture categories as top-level tree nodes. Each category's
 * textures are loaded only when its node is first expanded or searched, and the chosen texture is
 * previewed. Initialize must run first: it stores the host, builds the category nodes, selects the
 * node for the given texture ID, then draws the preview. The tree selection, the TextureID
 * property and the preview all share _textureID, where 0 means no texture. Selecting a node raises
 * AfterSelect, which updates _textureID and redraws the preview through ShowTexture.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Sys;
using Core.UI;
using Sketch.Data.Res;
using Sketch.Busi.Render2D;
using Sketch.Interface;
using Sketch.Sys;

namespace Sketch.UI.Controls
{
    public class TextureDialogWin : FormBase
    {
        private Sketch.Interface.IHost _iHost;
        /// <summary>
        /// Current texture ID. 0 stands for the None entry and is also the fallback whenever an ID
        /// cannot be found or decoded.
        /// </summary>
        private int _textureID;
        
        /// <summary>
        /// Image indices given to category folder nodes (FOLDER_INDEX) and to texture and None
        /// nodes (IMAGE_INDEX).
        /// </summary>
        private const int FOLDER_INDEX = 0;
        private const int IMAGE_INDEX = 1;

        /// <summary>
        /// Top-level None entry. Its Tag is TextureCategoryID.None, so casting a top-level Tag to
        /// the category enum works for it just as for the folders.
        /// </summary>
        private TreeNode _noneNode;

        private IContainer components;
        private Button _okBtn;
        private Button _cancelBtn;
        private Label _previewLbl;
        private Panel panel1;
        private Label _materialTextureLbl;
        private TreeView _textureTv;

        private PictureBox _texturePbx;
        private Label _selectedTextureLbl;
        private Label _textureNameLbl;
        public TextureDialogWin()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent so the controls whose texts are replaced already
            // exist.
            base.ReplaceLanguage("Sketch.UI.Controls.TextureDialog");
        }
        /// <summary>
        /// Order matters here. The host is stored first because category and texture objects are
        /// built from it. The tree must exist before SetTextureIndex searches it, and ShowTexture
        /// reads the _textureID that SetTextureIndex settles on.
        /// </summary>
        public void Initialize([NotNull] Sketch.Interface.IHost iHost, int textureID)
        {
            this._iHost = iHost;
            this.LoadPredefinedTextureCategories();
            this.SetTextureIndex(textureID);
            this.ShowTexture();
        }
        private void LoadPredefinedTextureCategories()
        {
            this._textureTv.BeginUpdate();

            this._noneNode = new TreeNode(RC.GetStr("NONE_LT_GT"), IMAGE_INDEX, IMAGE_INDEX);
            this._noneNode.Tag = TextureCategory.TextureCategoryID.None;
            this._textureTv.Nodes.Add(this._noneNode);

            // Categories 1 to 19 become folder nodes. Each gets one placeholder child with the
            // NOT_USED text so the tree shows an expand button, and AddTexturesToCatNode later
            // swaps that placeholder for the real textures.
            for (int i = 1; i < 20; i++)
            {
                TextureCategory textureCategory = new TextureCategory((TextureCategory.TextureCategoryID)i, this._iHost);
                TreeNode treeNode = new TreeNode(textureCategory.UIName, FOLDER_INDEX, FOLDER_INDEX);
                treeNode.Nodes.Add(RC.GetStr("NOT_USED"));
                treeNode.Tag = textureCategory.CategoryID;
                this._textureTv.Nodes.Add(treeNode);
            }
            this._textureTv.EndUpdate();
        }
        private void LoadPredefinedTextures([NotNull] TreeNode node)
        {
            this._textureTv.BeginUpdate();
            TextureCategory textureCategory = new TextureCategory((TextureCategory.TextureCategoryID)node.Tag, this._iHost);
            // Each texture child is tagged with its int ID, which SetTextureIndex and
            // TextureTv_AfterSelect read back. A null ID array leaves the category empty.
            textureCategory.GetTextureIDs(delegate(int[] ids)
            {
                if (ids != null)
                {
                    for (int i = 0; i < ids.Length; i++)
                    {
                        SketchTexture sketchTexture = new SketchTexture(ids[i], this._iHost, null);
                        TreeNode treeNode = new TreeNode(sketchTexture.UIName, IMAGE_INDEX, IMAGE_INDEX);
                        treeNode.Tag = sketchTexture.ID;
                        node.Nodes.Add(treeNode);
                    }
                }
            });
            this._textureTv.EndUpdate();
        }
        /// <summary>
        /// Finds the folder whose Tag matches the texture's category, fills it if it is still
        /// unloaded, and selects the child whose Tag equals the texture ID. If nothing matches,
        /// including when the category matches but the ID is absent, the None node is selected and
        /// _textureID becomes 0. Assigning SelectedNode raises AfterSelect, which runs ShowTexture
        /// as well.
        /// </summary>
        private void SetTextureIndex(int textureID)
        {
            SketchTexture sketchTexture = new SketchTexture(textureID, this._iHost, null);
            for (int i = 0; i < this._textureTv.Nodes.Count; i++)
            {
                if ((TextureCategory.TextureCategoryID)this._textureTv.Nodes[i].Tag == sketchTexture.CategoryID)
                {
                    TreeNode treeNode = this._textureTv.Nodes[i];
                    this.AddTexturesToCatNode(treeNode);
                    for (int j = 0; j < treeNode.Nodes.Count; j++)
                    {
                        if ((int)treeNode.Nodes[j].Tag == sketchTexture.ID)
                        {
                            this._textureTv.SelectedNode = treeNode.Nodes[j];
                            this._textureID = textureID;
                            return;
                        }
                    }
                }
            }
            this._textureTv.SelectedNode = this._noneNode;
            this._textureID = 0;
        }
        private void ShowTexture()
        {
            // Release existing Image before getting new one.
            if (_texturePbx.Image != null)
            {
                _texturePbx.Image.Dispose();
            }

            SketchTexture sketchTexture = new SketchTexture(_textureID, this._iHost, null);
            // Decodes the stored texture bytes. A null result with a nonzero ID falls into the
            // reset branch below, while ID 0 shows an empty preview with the texture's own name.
            Bitmap theBitmap = (Bitmap)ImageHelper.ConvertByteArrayToImage(sketchTexture.Texture);

            if (theBitmap != null || _textureID == 0) // Valid texture or None (0) selected.
            {
                _texturePbx.Image = theBitmap;
                _textureNameLbl.Text = sketchTexture.UIName;
            }
            else // Invalid texture ID.
            {
                // Reset bogus values.
                _textureID = 0;
                _texturePbx.Image = null;
                this._textureNameLbl.Text = _noneNode.Text;
            }
        }
        /// <summary>
        /// Loads a category's textures only while its sole child is the NOT_USED placeholder, so a
        /// folder is filled once no matter how often it is expanded or searched.
        /// </summary>
        private void AddTexturesToCatNode([NotNull] TreeNode node)
        {
            if (node.Nodes.Count == 1 && node.Nodes[0].Text == RC.GetStr("NOT_USED"))
            {
                this._textureTv.BeginUpdate();
                node.Nodes.RemoveAt(0);
                this.LoadPredefinedTextures(node);
                this._textureTv.EndUpdate();
            }
        }
        public int TextureID
        {
            get
            {
                return this._textureID;
            }
            // Until Initialize has stored a host, the value is only kept. After that, the tree
            // selection and preview are resynced, which resets the value to 0 if the ID is not
            // found.
            set
            {
                this._textureID = value;
                if (this._iHost != null)
                {
                    this.SetTextureIndex(this._textureID);
                    this.ShowTexture();
                }
            }
        }
        private void TextureTv_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            this.AddTexturesToCatNode(e.Node);
        }
        /// <summary>
        /// Child nodes carry a texture ID in their Tag, and the None node sets 0. Selecting any
        /// other category folder keeps the current ID, so the preview stays on the previous
        /// texture.
        /// </summary>
        private void TextureTv_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Parent != null)
            {
                this._textureID = (int)e.Node.Tag;
            }
            else if ((TextureCategory.TextureCategoryID)e.Node.Tag == TextureCategory.TextureCategoryID.None)
            {
                this._textureID = 0;
            }
            this.ShowTexture();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Lays out a left panel holding the heading and the tree. On the right are the preview
        /// box, the selected-name label and OK/Cancel. The buttons' DialogResult values close the
        /// modal dialog, and AcceptButton/CancelButton bind them to Enter and Esc. HideSelection is
        /// off so the selected texture stays highlighted when focus moves to a button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TextureDialogWin));
            this._okBtn = new Button();
            this._cancelBtn = new Button();
            this._previewLbl = new Label();
            this.panel1 = new Panel();
            this._materialTextureLbl = new Label();
            this._textureTv = new TreeView();
            this._texturePbx = new PictureBox();
            this._selectedTextureLbl = new Label();
            this._textureNameLbl = new Label();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this._texturePbx).BeginInit();
            base.SuspendLayout();
            this._okBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._okBtn.DialogResult = DialogResult.OK;
            this._okBtn.Location = new System.Drawing.Point(223, 240);
            this._okBtn.Name = "_okBtn";
            this._okBtn.Size = new Size(75, 23);
            this._okBtn.TabIndex = 1;
            this._okBtn.Text = "OK";
            this._okBtn.UseVisualStyleBackColor = true;
            this._cancelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._cancelBtn.DialogResult = DialogResult.Cancel;
            this._cancelBtn.Location = new System.Drawing.Point(304, 240);
            this._cancelBtn.Name = "_cancelBtn";
            this._cancelBtn.Size = new Size(75, 23);
            this._cancelBtn.TabIndex = 2;
            this._cancelBtn.Text = "Cancel";
            this._cancelBtn.UseVisualStyleBackColor = true;
            this._previewLbl.AutoSize = true;
            this._previewLbl.Location = new System.Drawing.Point(141, 9);
            this._previewLbl.Name = "_previewLbl";
            this._previewLbl.Size = new Size(87, 13);
            this._previewLbl.TabIndex = 5;
            this._previewLbl.Text = RS.TEXTURE_PREVIEW;
            this.panel1.Controls.Add(this._materialTextureLbl);
            this.panel1.Controls.Add(this._textureTv);
            this.panel1.Dock = DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(129, 275);
            this.panel1.TabIndex = 0;
            this._materialTextureLbl.AutoSize = true;
            this._materialTextureLbl.Location = new System.Drawing.Point(3, 9);
            this._materialTextureLbl.Name = "_materialTextureLbl";
            this._materialTextureLbl.Size = new Size(86, 13);
            this._materialTextureLbl.TabIndex = 1;
            this._materialTextureLbl.Text = RS.MATERIAL_TEXTURES;
            this._textureTv.Dock = DockStyle.Bottom;
            this._textureTv.HideSelection = false;
            this._textureTv.Location = new System.Drawing.Point(0, 30);
            this._textureTv.Name = "_textureTv";
            this._textureTv.Size = new Size(129, 245);
            this._textureTv.TabIndex = 0;
            this._textureTv.BeforeExpand += TextureTv_BeforeExpand;
            this._textureTv.AfterSelect += TextureTv_AfterSelect;
            this._texturePbx.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this._texturePbx.BorderStyle = BorderStyle.FixedSingle;
            this._texturePbx.Location = new System.Drawing.Point(142, 30);
            this._texturePbx.Name = "_texturePbx";
            this._texturePbx.Size = new Size(237, 170);
            this._texturePbx.SizeMode = PictureBoxSizeMode.StretchImage;
            this._texturePbx.TabIndex = 7;
            this._texturePbx.TabStop = false;
            this._selectedTextureLbl.AutoSize = true;
            this._selectedTextureLbl.Location = new System.Drawing.Point(141, 215);
            this._selectedTextureLbl.Name = "_selectedTextureLbl";
            this._selectedTextureLbl.Size = new Size(91, 13);
            this._selectedTextureLbl.TabIndex = 8;
            this._selectedTextureLbl.Text = RS.SELECTED_TEXTURE;
            this._textureNameLbl.AutoSize = true;
            this._textureNameLbl.Location = new System.Drawing.Point(264, 215);
            this._textureNameLbl.Name = "_textureNameLbl";
            this._textureNameLbl.Size = new Size(67, 13);
            this._textureNameLbl.TabIndex = 9;
            this._textureNameLbl.Text = "textureName";
            this.AcceptButton = this._okBtn;
            this.CancelButton = this._cancelBtn;
            base.ClientSize = new Size(392, 275);
            base.Controls.Add(this._textureNameLbl);
            base.Controls.Add(this._selectedTextureLbl);
            base.Controls.Add(this._texturePbx);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this._previewLbl);
            base.Controls.Add(this._cancelBtn);
            base.Controls.Add(this._okBtn);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "TextureDialog";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = RS.TEXTURES;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)this._texturePbx).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
