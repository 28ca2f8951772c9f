/*
 * Provides a ToolStrip that paints with its own renderer, which fills the background with the
 * professional colors' MenuStripGradientBegin and draws no border. The renderer is created once,
 * with rounded edges off, and put back whenever another renderer is assigned.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Janus.Windows.GridEX;

namespace Garrotro.Adf.UI
{
    public class QuickFindStrip : ToolStrip
    {
        private QuickFindStripRenderer _renderer;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public QuickFindStrip()
        {
            InitializeComponent();
            SetRenderer();
        }

        protected override void OnRendererChanged(EventArgs e)
        {
            base.OnRendererChanged(e);
            SetRenderer();
        }

        private void SetRenderer()
        {
            // Assigning Renderer raises OnRendererChanged again, but this type check then finds
            // the strip's own renderer and stops the recursion.
            if (!(Renderer is QuickFindStripRenderer))
            {
                if (_renderer == null)
                {
                    // One instance is cached and reused, so each reassignment does not create a
                    // new renderer.
                    _renderer = new QuickFindStripRenderer();
                    _renderer.RoundedEdges = false;
                }
                Renderer = _renderer;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion


        private class QuickFindStripRenderer : System.Windows.Forms.ToolStripProfessionalRenderer
        {
            public QuickFindStripRenderer()
            {
            }

            protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
            {
                using (Brush brush = new SolidBrush(ProfessionalColors.MenuStripGradientBegin))
                {
                    // A solid fill over the affected bounds takes the place of the base renderer's
                    // background painting.
                    e.Graphics.FillRectangle(brush, e.AffectedBounds);
                }
            }

            /// <summary>
            /// Left empty so that no border is drawn.
            /// </summary>
            protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
            {
            }
        }
    }
}
