/*
 * Finds phones connected over USB through a bundled command-line tool and sends a theme file to
 * the chosen one. The constructor starts a worker thread that waits for a device, keeps the
 * serials in the device state and shows either one phone name or a combo box; meanwhile a one-shot
 * 10-second timer warns if none appears. Saving starts a second thread that pushes the file, sends
 * a key event and asks the phone to open it. Every command goes through Run. The threads and
 * process are static, and closing the form kills every process named MyAdb and aborts live
 * threads.
 */
using System.Diagnostics;
using System.Threading;
using System.Timers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Text;
using BiThemeTool.Properties;

namespace BiThemeTool
{
    public class Install2PhoneForm : Form
    {
        /// <summary>
        /// Run throws FileNotFoundException when this file is missing. GetMobileName turns that
        /// into "" and GetSerialNames into false.
        /// </summary>
        string ExeFilePATH = Path.Combine(Application.StartupPath, "res", "MyAdb.exe");
        string ThemePATH = "/sdcard/MyThemes";
        /// <summary>
        /// output, error and cmd are scratch fields that every command method overwrites, on
        /// whichever thread calls it.
        /// </summary>
        string output;
        string error;
        string cmd;
        /// <summary>
        /// These threads are static and shared by all instances. Connect and Save2Phone start a new
        /// thread only when the field is null or its thread has stopped.
        /// </summary>
        private static Thread ConnectThread;
        private static Thread InstallThread;
        private MainForm content;
        private string curName;
        private string[] serialNames;//手机序列号列表
        List<string> mobileNames;
        /// <summary>
        /// Index into serialNames for every per-phone command. It is 0 after a search, or the combo
        /// box choice when saving while the box is visible.
        /// </summary>
        int selectedIndex;
        private static Process p;
        private System.Timers.Timer timer;
        private bool isConnected;
        /// <summary>
        /// Set once the user opens the USB help. After that the timer shows no warning.
        /// </summary>
        private bool isReminded;
        private bool isClosed;
        private IContainer components;
        private PictureBox Btn_Close;
        private Label Txt_Description;
        private Label Txt_PhoneName;
        private PictureBox Btn_Save2Phone;
        private Label Txt_OpenUSB;
        private ComboBox comboBox;
        private PictureBox pictureBox1;
        public Install2PhoneForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Only this constructor starts the search, through Init and Connect. The parameterless one
        /// just builds the controls.
        /// </summary>
        public Install2PhoneForm(MainForm _content)
        {
            InitializeComponent();
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            content = _content;
            Init();
        }
        /// <summary>
        /// These delegates are passed to Invoke so that worker threads change controls on the UI
        /// thread.
        /// </summary>
        private delegate void ComboxDelegate(List<string> _mobileNames);
        private delegate void TxtDelegate(string name);
        private delegate void BtnDelegate(string content,bool result);
        /// <summary>
        /// Builds "brand model" from getprop output. Brand falls back to manufacturer. The model
        /// slot takes ro.build.product first, and ro.product.model, ro.product.device or
        /// ro.product.name overwrite it when present. Any error, including text on stderr,
        /// returns "".
        /// </summary>
        public string GetMobileName(string serialName)
        {
            String output;
            String error;
            string cmd = "-s " + serialName + " shell getprop";
            try
            {
                Run(ExeFilePATH, cmd, out output, out error);
                if (string.IsNullOrEmpty(error))
                {
                    string brandKey = "[ro.product.brand]";
                    string manufacturerKey = "[ro.product.manufacturer]";
                    string productKey = "[ro.build.product]";
                    string modelKey = "[ro.product.model]";
                    string deviceKey = "[ro.product.device]";
                    string productNameKey = "[ro.product.name]";
                    string nameResult = "";
                    string productResult = "";
                    if (output.Contains(brandKey))
                    {
                        nameResult = GetContent(output, brandKey);
                    }
                    else if(output.Contains(manufacturerKey))
                    {
                        nameResult = GetContent(output, manufacturerKey);
                    }
                    if (output.Contains(productKey))
                    {
                        productResult = GetContent(output, productKey);
                    }
                    if (output.Contains(modelKey))
                    {
                        productResult = GetContent(output, modelKey);
                    }
                    else if (output.Contains(deviceKey))
                    {
                        productResult = GetContent(output, deviceKey);
                    }
                    else if (output.Contains(productNameKey))
                    {
                        productResult = GetContent(output, productNameKey);
                    }
                    // With brand Acme and model X1 this returns "Acme X1". When neither is found
                    // it returns a single space.
                    return (nameResult +" "+ productResult);
                }
                else
                {
                    // Error text is thrown only to reach the catch, so a failed query yields "".
                    throw new Exception(error);
                }
            }
            catch (Exception ex)
            {
                return "";
            }
        }
        /// <summary>
        /// Reads the bracketed value after the first occurrence of target, skipping '[', ' ' and
        /// ':' and stopping at ']'. For "[ro.product.model]: [X1]" and that key it returns "X1". A
        /// missing key gives "".
        /// </summary>
        public string GetContent(string output, string target)
        {
            int start = output.IndexOf(target);
            if (start >= 0)
            {
                StringBuilder sb = new StringBuilder();
                int i = start + target.Length;
                while (i < output.Length)
                {
                    if (output[i] == '['||output[i]==' '||output[i]==':')
                    {
                        i++;
                        continue;
                    }
                    else if (output[i] == ']')
                    {
                        break;
                    }
                    sb.Append(output[i]);
                    i++;
                }
                return sb.ToString().Trim();
            }
            return "";
        }

        /// <summary>
        /// Blocks the calling thread until the tool exits, then returns its standard output and
        /// error text, each trimmed. Empty arguments and a missing exe throw before anything
        /// starts.
        /// </summary>
        public void Run(string exeFilePath, string args, out string res, out string error)
        {
            if (string.IsNullOrEmpty(exeFilePath) || !File.Exists(exeFilePath))
            {
                throw new FileNotFoundException();
            }
            if (string.IsNullOrEmpty(args))
            {
                throw new ArgumentException();
            }
            // The finally block disposes and nulls the static p, so each call normally builds a
            // fresh Process here.
            if (p == null)
            {
                p = new Process();
                p.StartInfo.FileName = exeFilePath;
                p.StartInfo.UseShellExecute = false;  //是否使用操作系统shell启动
                p.StartInfo.CreateNoWindow = true;//不显示程序窗口
                p.StartInfo.RedirectStandardError = true;//把外部程序错误输出写到StandardError流中
                p.StartInfo.RedirectStandardOutput = true;
            }

            p.StartInfo.Arguments = args;
            StringBuilder sbOut = new StringBuilder();
            StringBuilder sbError = new StringBuilder();

            try
            {
                p.Start();   //启动程序
                // Each line is appended with "\r\n". The closing callback carries null Data and
                // adds only a line break, which Trim removes.
                p.ErrorDataReceived += (sender, e) => sbError.Append(e.Data + "\r\n");
                p.OutputDataReceived += (sender, e) => sbOut.Append(e.Data + "\r\n");
                p.BeginErrorReadLine();
                p.BeginOutputReadLine();
                // The parameterless WaitForExit also waits for the redirected streams to reach
                // their end, so both builders are complete when the finally block reads them.
                p.WaitForExit();
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // If Start fails, the exception is dropped and both results are "".
                res = sbOut.ToString().Trim();
                error = sbError.ToString().Trim();
                if (p != null)
                {
                    p.Close();
                    p.Dispose();
                    p = null;
                }
            }
        }
        public void Ex_MakeDirCmd()
        {
            cmd = "-s " + serialNames[selectedIndex] + " shell mkdir " + ThemePATH;
            try
            {
                Run(ExeFilePATH, cmd, out output, out error);
                // Error text is thrown and then swallowed, so this method never reports failure.
                if (!string.IsNullOrEmpty(error))
                {
                    throw new Exception(error);
                }
            }
            catch (Exception ex)
            {
            }
        }
        public void Ex_CopyThemeCmd(string filePath)
        {
            // ToFileTime counts 100-nanosecond ticks, so each push gets a new name such as
            // "133000000000000000.bdt". Ex_InstallThemeCmd reads curName afterwards to open that
            // file.
            curName = DateTime.Now.ToFileTime().ToString() + ".bdt";
            // The local path is quoted so that spaces in it survive. The destination is ThemePATH
            // plus curName.
            cmd = "-s " + serialNames[selectedIndex] + " push \"" + filePath + "\" " + ThemePATH + "/" + curName;
            try
            {
                Run(ExeFilePATH, cmd, out output, out error);
                if (!string.IsNullOrEmpty(error))
                {
                    throw new Exception(error);
                }
            }
            catch (Exception ex)
            {
                // A failed push ends the install, so nothing is opened or reported as done.
                throw;
            }
        }
        public void Ex_Awake()
        {
            // Errors from the key event are swallowed, so the install still goes on to open the
            // file.
            cmd = "-s " + serialNames[selectedIndex] + " shell input keyevent 1";
            try
            {
                Run(ExeFilePATH, cmd, out output, out error);
                if (!string.IsNullOrEmpty(error))
                {
                    throw new Exception(error);
                }
            }
            catch (Exception ex)
            {
            }
        }
        public void Ex_InstallThemeCmd()
        {
            try
            {
                
                // The theme always comes from one fixed file in the temp folder under the app's
                // base directory.
                string tempPath = AppDomain.CurrentDomain.BaseDirectory + "temp//"+"Baidu.bdt";
                // The push must come first: it sets curName, and its rethrown error ends the
                // sequence in the catch below.
                Ex_CopyThemeCmd(tempPath);
                Ex_Awake();
                if (File.Exists(tempPath))
                {
                    cmd = "-s " + serialNames[selectedIndex] + " shell am start -a android.intent.action.VIEW -d file://" + ThemePATH + "/" + curName;
                    Run(ExeFilePATH, cmd, out output, out error);
                    BtnDelegate ButtonDelegate = new BtnDelegate(UpdateBtn);
                    if (!string.IsNullOrEmpty(error))
                    {
                        // Invoke runs UpdateBtn on the UI thread. The throw then also reaches the
                        // catch that asks to reconnect.
                        this.Invoke(ButtonDelegate, new object[] { "导出失败",false });
                        throw new Exception(error);
                    }
                    this.Invoke(ButtonDelegate, new object[] { "导出成功", true });
                }
                else
                {
                    MessageBox.Show("请先创建一个主题");
                }
            }
            catch (Exception ex)
            {
                // Every failure in the sequence ends here with the same reconnect message.
                MessageBox.Show("重新连接设备");
            }
        }
        /// <summary>
        /// Parses "devices" output. Returns false on stderr text, empty output, or output that ends
        /// at the header line. Skipping "attached".Length + 1 = 9 chars passes the header. Only
        /// phones in the "device" state are kept. Example:
        /// "List of devices attached\r\nABC\tdevice\r\nDEF\tunauthorized" gives ["ABC"].
        /// </summary>
        public bool GetSerialNames()
        {
            cmd = "devices";
            try
            {
                Run(ExeFilePATH, cmd, out output, out error);
                if (!string.IsNullOrEmpty(error))
                {
                    return false;
                }
                // Output made of only the header line, such as "List of devices attached", means
                // no phone.
                if (output.EndsWith("attached") || string.IsNullOrEmpty(output))
                {
                    return false;
                }
                int start = output.IndexOf("attached") + 9;
                serialNames = output.Substring(start).Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)
                    .Where(line => line.EndsWith("\tdevice")).Select(line => line.Split('\t')[0]).ToArray();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        private void Ex_Connect()
        {
            // The timer starts before the blocking wait so it can warn. It fires once, on a
            // thread-pool thread, after 10 seconds.
            timer = new System.Timers.Timer(10000);//设置计时器间隔10秒
            timer.Elapsed += new ElapsedEventHandler(Timer_TimesUp);//到达时间的时候执行事件
            timer.AutoReset = false;//只执行一次
            timer.Enabled = true;//是否执行System.Timers.Timer.Elapsed事件
            //计时器开启，10秒后，提示找不到设备
            cmd = "wait-for-device";
            // wait-for-device keeps this thread here until the tool reports a device.
            Run(ExeFilePATH, cmd, out output, out error);
            GetSerialNames();
            // Set after the wait whatever GetSerialNames returned, so a timer firing from now on
            // shows nothing.
            isConnected = true;
            selectedIndex = 0;
            try
            {
                if (serialNames != null)
                {
                    // One serial fills the label. Any other count fetches every name on this
                    // thread and hands the whole list to the UI in one Invoke.
                    if (serialNames.Length == 1)
                    {
                        TxtDelegate textDelegate = new TxtDelegate(UpdateTxt);
                        this.Invoke(textDelegate, new object[] { GetMobileName(serialNames[0]) });
                    }
                    else
                    {
                        ComboxDelegate comboxDelegate = new ComboxDelegate(UpdateComboBox);
                        mobileNames = new List<string>();
                        for (int i = 0; i < serialNames.Length; i++)
                        {
                            mobileNames.Add(GetMobileName(serialNames[i]));
                        }
                        this.Invoke(comboxDelegate, new object[] { mobileNames });
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        public void Connect()
        {
            Txt_PhoneName.Text = "查找中...";
            // A second call while the search runs only resets the label.
            if (ConnectThread == null || ConnectThread.ThreadState == System.Threading.ThreadState.Stopped)
            {
                ConnectThread = new Thread(Ex_Connect);
                ConnectThread.Name = "连接手机线程";
                ConnectThread.Start();
            }
        }
        public void Save2Phone()
        {
            // Only UpdateComboBox shows the combo box. Otherwise selectedIndex keeps the 0 set
            // after the search.
            if (comboBox.Visible)
            {
                selectedIndex = comboBox.SelectedIndex;
            }
            // A click while an install thread is still running starts nothing.
            if (InstallThread == null || InstallThread.ThreadState == System.Threading.ThreadState.Stopped)
            {
                InstallThread = new Thread(Ex_InstallThemeCmd);
                InstallThread.Name = "安装手机主题线程";
                InstallThread.Start();
            }
        }
        private void CloseTimer()
        {
            if (timer != null)
            {
                timer.Enabled = false;//是否执行System.Timers.Timer.Elapsed事件
                timer.Stop();
                timer.Dispose();
            }
        }
        private void UpdateTxt(string name)
        {
            int nameLength;
            using (Graphics g = Txt_PhoneName.CreateGraphics())
            {
                nameLength = (int)g.MeasureString(name, Txt_PhoneName.Font).Width;
            }

            // Centres the name under Txt_Description. At X 401 with width 169 and a 69-pixel name,
            // centerX = 401 + (169 - 69) / 2 = 451.
            int centerX = Txt_Description.Location.X
                + (Txt_Description.Width - nameLength) / 2;
            Txt_PhoneName.Location = new Point(centerX,Txt_PhoneName.Location.Y);
            Txt_PhoneName.Text = name;
            // The timer's "查找失败" and "查找中..." come before any phone is known and leave the
            // button off.
            Btn_Save2Phone.Enabled = isConnected;
        }
        private void UpdateComboBox(List<string> _mobileNames)
        {
            comboBox.Visible = true;
            Txt_PhoneName.Visible = false;
            // The names were built in serialNames order, so a combo index is also a serial index.
            comboBox.DataSource = _mobileNames;
            comboBox.SelectedIndex = 0;
            selectedIndex = 0;
            Btn_Save2Phone.Enabled = true;
        }
        private void UpdateBtn(string content, bool result)
        {
            Btn_Save2Phone.Text = content;
            // btn2 marks success. btn1, which is also the starting image, marks failure.
            if (result)
            {
                Btn_Save2Phone.Image = Resources.btn2;
            }
            else
            {
                Btn_Save2Phone.Image = Resources.btn1;
            }
        }
        public void Init()
        {
            Connect();
        }

        private void Timer_TimesUp(object sender, ElapsedEventArgs e)
        {

            // Warns only while the search thread exists, no device has been seen and the help has
            // not been opened.
            if (!isConnected&&ConnectThread!=null&& !isReminded)
            {
                TxtDelegate textDelegate = new TxtDelegate(UpdateTxt);
                // Invoke needs a window handle, so nothing is shown for a form whose handle is not
                // created.
                if (this.IsHandleCreated)
                {
                    this.Invoke(textDelegate, new object[] { "查找失败" });
                    // The box blocks the timer thread, so the label goes back to "查找中..." only
                    // after it is dismissed.
                    MessageBox.Show("请确定手机已连接电脑,并且[USB调试]已打开?");
                    this.Invoke(textDelegate, new object[] { "查找中..." });
                }
                
            }
        }
        private void Btn_Save2Phone_Click(object sender, EventArgs e)
        {
            Save2Phone();
        }

        private void Btn_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Install2PhoneForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Every process with this name on the machine is killed, not only the ones this
                // form started.
                Process[] myadbs = Process.GetProcessesByName("MyAdb");
                if (myadbs.Length >=0)
                {
                    for (int i = 0; i < myadbs.Length; i++)
                    {
                        try
                        {
                            myadbs[i].Kill();
                        }
                        catch (Exception ex)
                        {
                            // Already exited or not ours to kill: the rest are still closed.
                        }
                        myadbs[i].Dispose();
                    }
                }
                if (ConnectThread != null && ConnectThread.IsAlive)
                {
                    // Abort stops a thread that is still blocked in Run. Nulling the static fields
                    // lets the next form start fresh threads.
                    ConnectThread.Abort();
                    ConnectThread = null;
                }
                if (InstallThread != null && InstallThread.IsAlive)
                {
                    InstallThread.Abort();
                    InstallThread = null;
                }
                if (timer != null)
                {
                    timer.Close();
                    timer.Enabled = false;
                    timer.Dispose();
                }
                
            }
            catch (Exception ex)
            {

            }
            finally
            {
                Thread.Sleep(10);
            }
            
        }

        private void Txt_OpenUSB_Click(object sender, EventArgs e)
        {
            isReminded = true;
            this.Hide();
            var openUSBDebugForm = new OpenUSBDebugForm(this);
            openUSBDebugForm.StartPosition = FormStartPosition.Manual;
            
            // Centres the help dialog over the main form, 10 pixels lower. A form at X 100 with
            // width 1000 and a 600-wide dialog gives startX 300.
            var startX = content.Location.X+(content.Width - openUSBDebugForm.Width) / 2;
            var startY = content.Location.Y + (content.Height - openUSBDebugForm.Height) / 2+10;
            openUSBDebugForm.Location = new Point(startX, startY);
            openUSBDebugForm.Focus();
            openUSBDebugForm.ShowDialog();
        }

        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a change the user makes in the focused box re-enables saving and resets the
            // button to btn1.
            if (comboBox.Visible && comboBox.Focused)
            {
                Btn_Save2Phone.Enabled = true;
                Btn_Save2Phone.Image = Resources.btn1;
            }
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
            this.Txt_Description = new Label();
            this.Txt_PhoneName = new Label();
            this.Txt_OpenUSB = new Label();
            this.comboBox = new ComboBox();
            this.pictureBox1 = new PictureBox();
            this.Btn_Save2Phone = new PictureBox();
            this.Btn_Close = new PictureBox();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.Btn_Save2Phone)).BeginInit();
            ((ISupportInitialize)(this.Btn_Close)).BeginInit();
            this.SuspendLayout();
            // 
            // Txt_Description
            // 
            this.Txt_Description.AutoSize = true;
            this.Txt_Description.BackColor = Color.Transparent;
            this.Txt_Description.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Txt_Description.ForeColor = Color.White;
            this.Txt_Description.Location = new Point(401, 20);
            this.Txt_Description.Name = "Txt_Description";
            this.Txt_Description.Size = new Size(169, 21);
            this.Txt_Description.TabIndex = 1;
            this.Txt_Description.Text = "请用USB连接你的手机";
            // 
            // Txt_PhoneName
            // 
            this.Txt_PhoneName.AutoSize = true;
            this.Txt_PhoneName.BackColor = Color.Transparent;
            this.Txt_PhoneName.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Txt_PhoneName.ForeColor = Color.White;
            this.Txt_PhoneName.Location = new Point(449, 56);
            this.Txt_PhoneName.Name = "Txt_PhoneName";
            this.Txt_PhoneName.Size = new Size(70, 21);
            this.Txt_PhoneName.TabIndex = 1;
            this.Txt_PhoneName.Text = "查找中...";
            // 
            // Txt_OpenUSB
            // 
            this.Txt_OpenUSB.AutoSize = true;
            this.Txt_OpenUSB.BackColor = Color.Transparent;
            this.Txt_OpenUSB.Font = new Font("微软雅黑", 11.25F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(134)));
            this.Txt_OpenUSB.ForeColor = Color.DodgerBlue;
            this.Txt_OpenUSB.Location = new Point(814, 565);
            this.Txt_OpenUSB.Name = "Txt_OpenUSB";
            this.Txt_OpenUSB.Size = new Size(145, 20);
            this.Txt_OpenUSB.TabIndex = 1;
            this.Txt_OpenUSB.Text = "如何打开[USB调试]?";
            this.Txt_OpenUSB.Click += new EventHandler(this.Txt_OpenUSB_Click);
            // 
            // comboBox
            // 
            this.comboBox.BackColor = Color.White;
            this.comboBox.FlatStyle = FlatStyle.Flat;
            this.comboBox.Font = new Font("微软雅黑", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.comboBox.FormattingEnabled = true;
            this.comboBox.Location = new Point(401, 58);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new Size(177, 25);
            this.comboBox.TabIndex = 12;
            this.comboBox.Visible = false;
            this.comboBox.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Resources.tutorial_back;
            this.pictureBox1.Location = new Point(-5, 160);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(977, 386);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 13;
            this.pictureBox1.TabStop = false;
            // 
            // Btn_Save2Phone
            // 
            this.Btn_Save2Phone.BackColor = Color.Transparent;
            this.Btn_Save2Phone.Enabled = false;
            this.Btn_Save2Phone.Image = Resources.btn1;
            this.Btn_Save2Phone.Location = new Point(409, 103);
            this.Btn_Save2Phone.Name = "Btn_Save2Phone";
            this.Btn_Save2Phone.Size = new Size(141, 29);
            this.Btn_Save2Phone.SizeMode = PictureBoxSizeMode.Zoom;
            this.Btn_Save2Phone.TabIndex = 2;
            this.Btn_Save2Phone.TabStop = false;
            this.Btn_Save2Phone.Click += new EventHandler(this.Btn_Save2Phone_Click);
            // 
            // Btn_Close
            // 
            this.Btn_Close.Image = Resources.close_btn;
            this.Btn_Close.Location = new Point(904, 5);
            this.Btn_Close.Name = "Btn_Close";
            this.Btn_Close.Size = new Size(56, 50);
            this.Btn_Close.TabIndex = 0;
            this.Btn_Close.TabStop = false;
            this.Btn_Close.Click += new EventHandler(this.Btn_Close_Click);
            // 
            // Install2PhoneForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.ClientSize = new Size(963, 593);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.comboBox);
            this.Controls.Add(this.Btn_Save2Phone);
            this.Controls.Add(this.Txt_OpenUSB);
            this.Controls.Add(this.Txt_PhoneName);
            this.Controls.Add(this.Txt_Description);
            this.Controls.Add(this.Btn_Close);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "Install2PhoneForm";
            this.Opacity = 0.88D;
            this.Text = "Install2PhoneForm";
            this.TransparencyKey = Color.Fuchsia;
            this.FormClosed += new FormClosedEventHandler(this.Install2PhoneForm_FormClosed);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.Btn_Save2Phone)).EndInit();
            ((ISupportInitialize)(this.Btn_Close)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
