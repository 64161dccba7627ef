/*
 * Shared helpers for the settings pages: a colour dialog, an opaque colour setter for pickers, an
 * alpha-to-slider setter, and a keyboard refresh that goes through the proxy a subclass assigns.
 * The proxy and theme fields start null.
 */
using Owf.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using XComponent.SliderBar;
using CNPOPSOFT.Controls;

namespace BiThemeTool
{
    /// <summary>
    /// Base for the settings pages. Subclasses assign _proxy and use these helpers for colour pickers
    /// and alpha sliders.
    /// </summary>
    public class BaseControl : UserControl
    {
        private IContainer components;

        public BaseControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens the full colour dialog. On cancel the result stays default(Color), which is empty
        /// with every channel zero.
        /// </summary>
        protected Color colorPicker()
        {
            Color result = new Color();
            using (var dlg = new ColorDialog())
            {
                dlg.FullOpen = true;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    result = dlg.Color;
                }
            }
            return result;
        }

        protected void KeyboardRefresh()
        {
            // _proxy is null until a subclass assigns it.
            if (_proxy != null)
            {
                _proxy.Main.RefreshKeyboard();
            }
        }

        protected void UpdateColor(Office2007ColorPicker colorPicker, Color color)
        {
            // Alpha is forced to 255, so the picker and its background show the colour opaque. The
            // alpha part is shown on a slider by UpdateP.
            Color newColor = Color.FromArgb(255, color);
            colorPicker.Color = newColor;
            colorPicker.BackColor = newColor;
        }
        protected void UpdateP(MACTrackBar bar, Color color)
        {
            // The slider position comes from the colour's alpha byte through AlphaTrackBar's
            // mapping.
            bar.Value = AlphaTrackBar.GetTrackBarValue(color.A);
        }
        protected ThemeLoader _theme;
        protected BiIniOPProxy _proxy;

        private void label4_Click(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BaseControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "BaseControl";
            this.Size = new Size(316, 299);
            this.ResumeLayout(false);
        }
    }
}
