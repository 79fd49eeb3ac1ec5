/*
 * Code-behind for a prompt window: the caller sets the message with SetPromptText, and OK sets
 * DialogResult to true, closing a window opened with ShowDialog.
 */
using System.Windows;

namespace Solredex.CC.PromptAppWindow
{
    /// <summary>
    /// PromptWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PromptWindow : Window
    {
        public PromptWindow()
        {
            InitializeComponent();
            this.bnt_OK.Click += new RoutedEventHandler(bnt_OK_Click);
        }

        public void SetPromptText(string text)
        {
            this.tb_PromptText.Text = text;
        }

        //确定按钮
        private void bnt_OK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
