/*
 * Loads every reminder that RemindDAL returns from remin.db under the application's DataBasePath,
 * fills in each record's display fields, and binds the list to dataGrid_RemindList. Style follows
 * IsOpen. TypeToString depends on Type: 每天 for 1, the date for 2, and the weekday names read from
 * the Week bit mask for 3. The edit and delete buttons only invoke EditAction and DeleteAction,
 * which RemindControl assigns and which read the grid's selected row. OpenStyleConverter maps
 * IsOpen to the same style names for bindings.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using Solredex.CC.MainModel;
using Solredex.CC.MainService;
using System.Globalization;

namespace Solredex.CC.RemindUserControl
{
    /// <summary>
    /// RemindListControl.xaml 的交互逻辑
    /// </summary>
    public partial class RemindListControl : UserControl
    {
        /// <summary>
        /// Invoked without a null check, so a handler must be assigned here and in DeleteAction
        /// before either button can be clicked.
        /// </summary>
        public Action EditAction; //编辑事件
        public Action DeleteAction;//删除事件
        RemindDAL remindDAL;
        public List<RemindModel> remindList;
        /// <summary>
        /// One bit per weekday, Monday first: 0x01 is 周一 and 0x40 is 周日. RemindControl tests Week
        /// against each weekday checkbox's Tag the same way.
        /// </summary>
        int[] WeekArray = { 0x01, 0x02, 0x04, 0x08, 0x10, 0x20, 0x40 };
        public RemindListControl()
        {
            InitializeComponent();
            remindDAL = new RemindDAL(Application.Current.Properties["DataBasePath"] + "\\remin.db");
            remindList = new List<RemindModel>();
            // Binding in the constructor fills remindList before RemindControl checks its Count to
            // decide which tab to open first.
            DataBind();
        }

        public void DataBind()
        {
            // Each call replaces remindList with a new list, so RemindControl and the grid see the
            // most recently loaded set.
            remindList = remindDAL.GetListArray("");
            
            foreach (var u in remindList)
            {
                // The style follows IsOpen (0 on, 1 off), as OpenStyleConverter does.
                u.Style = u.IsOpen == 0 ? "AlarmClockOpenStyle" : "AlarmClockCloseStyle";
                // Cleared first because the type 3 branch appends to it. A Type other than 1, 2 or
                // 3 leaves it empty.
                u.TypeToString = string.Empty;
                switch (u.Type)
                {
                    case 1:
                        u.TypeToString = "每天";
                        break;
                    case 2:
                        u.TypeToString = u.RemindTime.ToString("yyyy-MM-dd");
                        break;
                    case 3:
                        // Walking WeekArray in order lists the days Monday to Sunday, each
                        // followed by two spaces. For example, Week 0x41 (65) gives 周一 and then
                        // 周日.
                        foreach(int week in WeekArray)
                        {
                           if ((u.Week & week) != 0)
                           {
                               switch (week)
                               {

                                   case 1:
                                       u.TypeToString += "周一  ";
                                       break;
                                   case 2 :
                                       u.TypeToString += "周二  ";
                                    break;
                                   case 4 :
                                       u.TypeToString += "周三  ";
                                    break;
                                   case 8 :
                                       u.TypeToString += "周四  ";
                                    break;
                                   case 16 :
                                       u.TypeToString += "周五  ";
                                    break;
                                   case 32 :
                                       u.TypeToString += "周六  ";
                                    break;
                                   case 64 :
                                       u.TypeToString += "周日  ";
                                    break;
                        }
                           }
                        }

                        break;
                }
            }
            // Assigning the new list makes the grid rebuild its rows from the freshly computed
            // fields.
            dataGrid_RemindList.ItemsSource = remindList;
        }
      
        //编辑菜单事件
        private void bnt_Edit_Click(object sender, RoutedEventArgs e)
        {
            EditAction();
        }
        //删除菜单事件
        private void bnt_Del_Click(object sender, RoutedEventArgs e)
        {
            DeleteAction();
        }
    }

    //开启状态与关闭状态的换图片转换格式
    public class OpenStyleConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // value is IsOpen: 0 gives the open style, any other the closed one.
            return System.Convert.ToInt32(value) == 0 ? "AlarmClockOpenStyle" : "AlarmClockCloseStyle";
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion works one way only, so a binding that writes back through this converter
            // throws.
            throw new System.NotSupportedException();
        }
    }
}
