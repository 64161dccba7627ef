/*
 * Borderless help dialog that shows tutorial pictures. Clicking the Txt_Next label cycles through
 * three resource images. The close picture and the next button both close the dialog and then show
 * the Install2PhoneForm passed in.
 */
using System;

using System.Collections.Generic;

using System.Drawing;

using System.Windows.Forms;

namespace BiThemeTool
{
    public partial class OpenUSBDebugForm : Form
    {

        public const string USB_TUTOR_PIC1 = "res//pics//example1.jpg";
        public const string USB_TUTOR_PIC2 = "res//pics//example2.jpg";
        public const string USB_TUTOR_PIC3 = "res//pics//example3.jpg";

        public OpenUSBDebugForm()
        {
            InitializeComponent();
            Init();
        }

        public OpenUSBDebugForm(Install2PhoneForm _save2PhoneForm)
        {
            InitializeComponent();
            save2PhoneForm = _save2PhoneForm;
            Init();
        }

        /// <summary>
        /// curIndex starts at 0, but the designer image is shown first, so the first click moves
        /// straight to index 1.
        /// </summary>
        private int curIndex = 0;//指针
        private List<Image> bitmaps;
        private Install2PhoneForm save2PhoneForm;
        /// <summary>
        /// The order of the Add calls sets the order in which ShowNext cycles through the pictures.
        /// </summary>
        private void Init()
        {
            bitmaps = new List<Image>();
            bitmaps.Add(Properties.Resources.example1);
            bitmaps.Add(Properties.Resources.example2);
            bitmaps.Add(Properties.Resources.example3);
        }

        private void OpenUSBDebugForm_Load(object sender, EventArgs e)
        {

        }

        private void Btn_Close_Click(object sender, EventArgs e)
        {
            // The dialog closes first, and then the form passed to the constructor is shown again.
            this.Close();
            save2PhoneForm.Show();
        }

        private void Btn_Next_Click(object sender, EventArgs e)
        {
            this.Close();
            save2PhoneForm.Show();
        }

        private void Txt_Next_Click(object sender, EventArgs e)
        {
            ShowNext();
        }
        /// <summary>
        /// Advances one picture and wraps at the end of the list. With three images, successive
        /// clicks show indexes 1, 2, 0, 1, and so on.
        /// </summary>
        private void ShowNext()
        {
            this.curIndex++;
            if (this.curIndex == this.bitmaps.Count)
            {
                this.curIndex = 0;
            }
            pic_container.Image = this.bitmaps[this.curIndex];
        }
    }
}
