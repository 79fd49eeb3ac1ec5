using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Solredex.CC.MainModel;
using Solredex.CC.DigitalHelper;
using System.IO;

namespace Solredex.CC.RemindUserControl
{
    /// <summary>
    /// RemindWindow.xaml 的交互逻辑
    /// </summary>
    public partial class RemindWindow : Window
    {
        private MediaPlayer m_Meplayer;
        public RemindWindow(RemindModel model)
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(RemindWindow_Loaded);
            this.bnt_Close.Click += new RoutedEventHandler(bnt_Close_Click);
            this.MouseDown += new MouseButtonEventHandler(Window_MouseDown);
            this.Closed += new EventHandler(RemindWindow_Closed);
            //添加声音文件
            if (File.Exists(model.SoundFileUrl))
            {
                m_Meplayer = new MediaPlayer();
                m_Meplayer.Open(new Uri(model.SoundFileUrl, UriKind.Absolute));
                m_Meplayer.Play();
            }
            // Every text on the popup binds to the model's Title, RemindTime and Remarks.
            this.DataContext = model;
        }

        //窗口位置移动
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
          
            // DragMove throws unless the left button is down, hence the check.
            if (e.LeftButton == MouseButtonState.Pressed){
  
              this.DragMove();
            }
        }

        //窗口初始化打开位置  右下角指定位置
        private void RemindWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // WorkArea excludes the taskbar. For example, a 1920x1040 area at 0,0 places the
            // 300x180 window at Left 1618.5, Top 858.5.
            Rect workArea = SystemParameters.WorkArea;
            // Right and Bottom include the area's origin, so a taskbar on the left or at the top
            // still leaves the window at the area's bottom-right corner.
            this.Left = workArea.Right - this.Width - 1.5;
            this.Top = workArea.Bottom - this.Height - 1.5;
        }

        private void bnt_Close_Click(object sender, RoutedEventArgs e)
        {
            // RemindWindow_Closed stops the sound, for this and every other way of closing.
            this.Close();
        }

        //窗口以任何方式关闭时停止声音
        private void RemindWindow_Closed(object sender, EventArgs e)
        {
            if (m_Meplayer != null)
            {
                m_Meplayer.Close();
                m_Meplayer = null;
            }
        }
    }
}
