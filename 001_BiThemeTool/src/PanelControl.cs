/*
 * Settings page holding one BiCustomBoxControl linked to a PanelPics. Both share the proxy,
 * PanelPics is given the box's colour control, and the box starts on the theme's panel P_BACK_NM
 * colour. UpdateConf forwards to PanelPics once it exists.
 */
using CNPOPSOFT.Controls;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using XComponent.SliderBar;

namespace BiThemeTool
{
    public class PanelControl : BaseControl
    {
        public PanelControl(BiIniOPProxy proxy)
        {
            InitializeComponent();
            _proxy = proxy;
            // _proxy is set first because PanelPics is built from it.
            _panelPics = new PanelPics(_proxy);
            var customBox = new BiCustomBoxControl(_panelPics);
            // PanelPics is given the box's colour control, so the box is built before the two can
            // be linked.
            _panelPics.biColorBoxControl = customBox.biColorBoxControl;
            customBox.proxy = proxy;
            customBox.biColorBoxControl.proxy = _proxy;
            
            customBox.SetCurColor(proxy.ThemeLoader.PANEL.P_BACK_NM);
            Controls.Add(customBox);
        }
        public void UpdateConf()
        {
            if (_panelPics!=null)
            {
                _panelPics.UpdateConf();
            }
        }

        private PanelPics _panelPics;
        private IContainer components;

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
            // PanelControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Name = "PanelControl";
            this.Size = new Size(428, 370);
            this.ResumeLayout(false);
        }
    }
}
