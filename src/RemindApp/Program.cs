/*
 * Starts a WPF application whose main window hosts a RemindControl, and polls the reminder
 * database every ten seconds on the UI thread. Each tick truncates the clock to the minute and
 * skips it if that minute was already handled. Otherwise it loads the enabled reminders and shows
 * a RemindWindow for each whose hour and minute match and whose type rule holds today. The DAL and
 * the last handled minute are static fields that Main sets up before the timer starts.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using Solredex.CC.MainModel;
using Solredex.CC.MainService;
using Solredex.CC.RemindUserControl;

namespace Solredex.CC.RemindApp
{
    /// <summary>
    /// 程序入口：显示提醒控件，并按时弹出提醒窗口
    /// </summary>
    public static class Program
    {
        static RemindDAL m_RemindDAL;
        /// <summary>
        /// Starts as DateTime.MinValue, so the first tick always does its check.
        /// </summary>
        static DateTime m_LastMinute;//已处理的最后一分钟

        [STAThread]
        public static void Main()
        {
            Application app = new Application();
            //数据库放在程序所在目录，控件在其后加 \remin.db
            app.Properties["DataBasePath"] = AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            m_RemindDAL = new RemindDAL(app.Properties["DataBasePath"] + "\\remin.db");
            Window mainWindow = new Window() { Title = "提醒", Width = 640, Height = 420, Content = new RemindControl() };

            //一分钟内多次检查，每分钟只处理一次
            DispatcherTimer timer = new DispatcherTimer() { Interval = TimeSpan.FromSeconds(10) };
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
            app.Run(mainWindow);
        }

        //弹出本分钟到期的提醒
        static void timer_Tick(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            // Drops seconds and below, e.g. 14:07:43.5 becomes 14:07:00 on the same date, so all
            // ticks within one minute compare equal.
            DateTime minute = now.Date.AddHours(now.Hour).AddMinutes(now.Minute);
            if (minute == m_LastMinute)
            {
                return;
            }
            m_LastMinute = minute;
            //周一 0x01 … 周日 0x40
            int todayBit = 1 << (((int)now.DayOfWeek + 6) % 7);
            // IsOpen 0 means enabled, so disabled reminders are never loaded.
            foreach (RemindModel model in m_RemindDAL.GetListArray("IsOpen=0"))
            {
                if (model.RemindTime.Hour != now.Hour || model.RemindTime.Minute != now.Minute)
                {
                    continue;
                }
                // Type 1 needs only the time match, type 2 also needs the stored date to be today,
                // and type 3 needs today's bit set in Week.
                if (model.Type == 1 || (model.Type == 2 && model.RemindTime.Date == now.Date) || (model.Type == 3 && (model.Week & todayBit) != 0))
                {
                    new Solredex.CC.RemindUserControl.RemindWindow(model).Show();
                }
            }
        }
    }
}
