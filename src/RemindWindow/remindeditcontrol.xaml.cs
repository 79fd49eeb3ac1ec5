/*
 * Edits one reminder's fields, and RemindControl reads and sets its controls directly. The three
 * type radios share one Checked handler that shows the date picker only for a specified date and
 * the weekday panel only for weekly reminders. Hours run 0 to 23 and minutes 0 to 59, starting at
 * 10:10, and the date starts at today. A sound file chosen through a Windows Forms dialog is kept
 * in soundUrl. m_Meplayer holds an optional preview that the Listen button toggles and
 * RemindControl closes after a save.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Solredex.CC.DigitalHelper;

namespace Solredex.CC.RemindWindow
{
    /// <summary>
    /// RemindEditControl.xaml 的交互逻辑
    /// </summary>
    public partial class RemindEditControl : UserControl
    {
        /// <summary>
        /// Public so RemindControl can stop the preview after a save. Null means no preview player
        /// exists.
        /// </summary>
        public MediaPlayer m_Meplayer;
        public RemindEditControl()
        {
            InitializeComponent();
            radio_Repeat.Checked += new RoutedEventHandler(radio_Repeat_Checked);
            radio_Specified.Checked += new RoutedEventHandler(radio_Repeat_Checked);
            radio_Week.Checked += new RoutedEventHandler(radio_Repeat_Checked);
            // Checked after the handlers are attached, so the date picker and weekday panel start
            // hidden.
            radio_Repeat.IsChecked = true;

            List<int> hourList = new List<int>();
            List<int> minuteList = new List<int>();
            for (int i = 0; i <= 23; i++)
            {
                hourList.Add(i);
            }
            cbox_RemindHour.ItemsSource = hourList;
            // The items are plain ints, so SelectedValue 10 matches the item 10 itself.
            cbox_RemindHour.SelectedValue = 10;
            for (int i = 0; i <= 59; i++)
            {
                minuteList.Add(i);
            }
            cbox_RemindMinute.ItemsSource = minuteList;
            cbox_RemindMinute.SelectedValue = 10;
            datep_Date.SelectedDate = DateTime.Now;
        }
        public string soundUrl { get; set; }
        /// <summary>
        /// Hidden rather than Collapsed keeps each panel's layout space, so the form doesn't shift
        /// as the type changes.
        /// </summary>
        void radio_Repeat_Checked(object sender, RoutedEventArgs e)
        {
            if (radio_Repeat.IsChecked == true)
            {
                datep_Date.Visibility = Visibility.Hidden;
                sp_Week.Visibility = Visibility.Hidden;
            }
            else if (radio_Specified.IsChecked == true)
            {
                datep_Date.Visibility = Visibility.Visible;
                sp_Week.Visibility = Visibility.Hidden;
            }
            else
            {
                datep_Date.Visibility = Visibility.Hidden;
                sp_Week.Visibility = Visibility.Visible;
            }
        }
        //选择提示音
        private void bnt_SelectSound_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
                fileDialog.Filter = "声音文件(*.cda,*.wav,*.mp3,*.midi,*.wma,*.rm,*.rmx,*.ra,*.aiff,*.au,*.voc,*.snd,*.mpeg)|*.cda;*.wav;*.mp3;*.midi;*.wma;*.rm;*.rmx;*.ra;*.aiff;*.au;*.voc;*.snd;*.mpeg";
                fileDialog.FilterIndex = 0;
                fileDialog.RestoreDirectory = true;
                fileDialog.Multiselect = false;
                if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.soundUrl = fileDialog.FileName;
                    // Choosing a new file discards the old preview player, so the next Listen
                    // click plays the new file.
                    if (m_Meplayer != null)
                    {
                        m_Meplayer.Close();
                        m_Meplayer = null;
                    }
                }

            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// The first click opens and plays soundUrl, and the next closes and discards the player.
        /// The path must be absolute for the Uri, as OpenFileDialog's FileName is.
        /// </summary>
        private void bnt_Listen_Click(object sender, RoutedEventArgs e)
        {

            if (!string.IsNullOrEmpty(soundUrl))
            {
                if (m_Meplayer == null)
                {
                    m_Meplayer = new MediaPlayer();

                    m_Meplayer.Open(new Uri(soundUrl, UriKind.Absolute));
                    m_Meplayer.Play();
                }
                else
                {
                    m_Meplayer.Close();
                    m_Meplayer = null;
                }
            }
        }
    }
}
