namespace LORVIRA.Wiser.GuiCore.ERG.Controls
{
    partial class ErgControl
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (referenceContentDialog != null)
                {
                    referenceContentDialog.Dispose();
                    referenceContentDialog = null;
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.homeViewControl1 = new LORVIRA.Wiser.GuiCore.ERG.Controls.HomeViewControl();
            this.guidelineSearchControl1 = new LORVIRA.Wiser.GuiCore.ERG.Controls.MaterialSearchControl();
            this.guidePageSearchControl1 = new GuidePageDisplayControl();
            this.materialGuidelineControl1 = new MaterialDisplayControl();
            this.imageViewerControl1 = new LORVIRA.Wiser.GuiCore.ERG.Controls.ImageViewerControl();
            this.guidePageSelectionControl1 = new LORVIRA.Wiser.GuiCore.ERG.Controls.GuidePageSelectionControl();
            this.SuspendLayout();
            // 
            // homeViewControl1
            // 
            this.homeViewControl1.AutoScroll = true;
            this.homeViewControl1.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.homeViewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.homeViewControl1.Location = new System.Drawing.Point(0, 0);
            this.homeViewControl1.Name = "homeViewControl1";
            this.homeViewControl1.Size = new System.Drawing.Size(240, 268);
            this.homeViewControl1.TabIndex = 2;
            this.homeViewControl1.AddNavigationHandler(new System.EventHandler(this.HomeView_Handler));
            // 
            // guidelineSearchControl1
            // 
            this.guidelineSearchControl1.BackColor = System.Drawing.SystemColors.Window;
            this.guidelineSearchControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.guidelineSearchControl1.Location = new System.Drawing.Point(0, 0);
            this.guidelineSearchControl1.Name = "guidelineSearchControl1";
            this.guidelineSearchControl1.Size = new System.Drawing.Size(240, 268);
            this.guidelineSearchControl1.TabIndex = 3;
            this.guidelineSearchControl1.AddNavigationHandler(new System.EventHandler(this.GuidelineSearch_Handler));
            this.guidelineSearchControl1.Enabled = false;
            // 
            // guidePageSearchControl1
            // 
            this.guidePageSearchControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.guidePageSearchControl1.Location = new System.Drawing.Point(0, 0);
            this.guidePageSearchControl1.Name = "guidePageSearchControl1";
            this.guidePageSearchControl1.Size = new System.Drawing.Size(240, 268);
            this.guidePageSearchControl1.TabIndex = 4;
            this.guidePageSearchControl1.AddNavigationHandler(new System.EventHandler(this.GuidePageSearch_Handler));
            this.guidePageSearchControl1.Enabled = false;
            // 
            // materialGuidelineControl1
            // 
            this.materialGuidelineControl1.BackColor = System.Drawing.SystemColors.Window;
            this.materialGuidelineControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.materialGuidelineControl1.Location = new System.Drawing.Point(0, 0);
            this.materialGuidelineControl1.Name = "materialGuidelineControl1";
            this.materialGuidelineControl1.Size = new System.Drawing.Size(240, 268);
            this.materialGuidelineControl1.TabIndex = 12;
            this.materialGuidelineControl1.AddNavigationHandler(new System.EventHandler(this.MaterialGuideline_Handler));
            this.materialGuidelineControl1.Enabled = false;
            // 
            // imageViewerControl1
            // 
            this.imageViewerControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.imageViewerControl1.AutoScroll = true;
            this.imageViewerControl1.BackColor = System.Drawing.SystemColors.Window;
            this.imageViewerControl1.Location = new System.Drawing.Point(0, 0);
            this.imageViewerControl1.Name = "imageViewerControl1";
            this.imageViewerControl1.Size = new System.Drawing.Size(240, 268);
            this.imageViewerControl1.TabIndex = 13;
            this.imageViewerControl1.AddNavigationHandler(new System.EventHandler(this.ImageViewer_Handler));
            this.imageViewerControl1.Enabled = false;
            // 
            // guidePageSelectionControl1
            // 
            this.guidePageSelectionControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.guidePageSelectionControl1.Location = new System.Drawing.Point(0, 0);
            this.guidePageSelectionControl1.Name = "guidePageSelectionControl1";
            this.guidePageSelectionControl1.Size = new System.Drawing.Size(240, 268);
            this.guidePageSelectionControl1.TabIndex = 14;
            this.guidePageSelectionControl1.AddNavigationHandler(new System.EventHandler(this.GuidePageSelection_Handler));
            this.guidePageSelectionControl1.Enabled = false;
            // 
            // ErgControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.homeViewControl1);
            this.Controls.Add(this.materialGuidelineControl1);
            this.Controls.Add(this.guidePageSearchControl1);
            this.Controls.Add(this.guidelineSearchControl1);
            this.Controls.Add(this.guidePageSelectionControl1);
            this.Controls.Add(this.imageViewerControl1);
            this.Name = "ErgControl";
            this.Size = new System.Drawing.Size(240, 268);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private HomeViewControl homeViewControl1;
        private MaterialSearchControl guidelineSearchControl1;
        private GuidePageDisplayControl guidePageSearchControl1;
        private MaterialDisplayControl materialGuidelineControl1;
        private ImageViewerControl imageViewerControl1;
        private GuidePageSelectionControl guidePageSelectionControl1;
    }
}
