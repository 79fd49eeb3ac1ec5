/*
 * Hosts the reminder screen as two tabs: tab 0 shows RemindListControl, and tab 1 shows a
 * RemindEditControl used both to add and to edit. CurrentStatu tells bnt_Save_Click whether to Add
 * a new record or to Update the one held in m_Selectitem. To edit, edit() copies a grid row into
 * the editor and switches to tab 1. Save then validates the form, writes through RemindDAL and
 * switches back to tab 0. Each switch to tab 0 runs the SelectionChanged handler, which puts the
 * editor back into add mode with default values.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Solredex.CC.MainService;
using Solredex.CC.MainModel;
using Solredex.CC.PromptAppWindow;
using Solredex.CC.DigitalHelper;
using System.Windows.Threading;

namespace Solredex.CC.RemindUserControl
{
    /// <summary>
    /// RemindControl.xaml 的交互逻辑
    /// </summary>
    public partial class RemindControl : UserControl
    {
        RemindDAL remindDAL;
        Solredex.CC.RemindWindow.RemindEditControl m_EditControl;
        RemindListControl m_ListControl;
        /// <summary>
        /// Record loaded by edit(). Save reuses only its ID for the update. An edit() call with no
        /// grid selection sets it to null.
        /// </summary>
        RemindModel m_Selectitem = new RemindModel();
        int CurrentStatu = 1;//当前状态1为新增、2为编辑
        public RemindControl()
        {
            InitializeComponent();
            //TabItem 1 提醒列表
            m_ListControl = new RemindListControl();
            // Tab order matters: the rest of the class addresses the list as index 0 and the
            // editor as index 1.
            tabControl_Remind.Items.Add(new TabItem() { Header = "提醒记录", Content = m_ListControl, Style = this.Resources["app_TabItemStyle"] as Style });

            //TabItem 2 新增提醒
            m_EditControl = new Solredex.CC.RemindWindow.RemindEditControl();
            tabControl_Remind.Items.Add(new TabItem() { Header = "新增提醒", Content = m_EditControl, Style = this.Resources["app_TabItemStyle"] as Style });
            remindDAL = new RemindDAL(Application.Current.Properties["DataBasePath"] + "\\remin.db");

            //TabItem 1 Event Code
            tabControl_Remind.SelectionChanged += new SelectionChangedEventHandler(tabControl_Remind_SelectionChanged);//当前选中项改变事件
            //TabItem 2 Event Code
            m_EditControl.bnt_Save.Click += new RoutedEventHandler(bnt_Save_Click);//保存按钮
            m_EditControl.bnt_Cancel.Click += new RoutedEventHandler(bnt_Cancel_Click);//取消按钮
            //展示控件提醒列表  Event Code
            m_ListControl.EditAction += new Action(edit);
            // Assigning both delegates is what lets the list's buttons work. Each handler reads
            // the grid's current selection rather than receiving the row.
            m_ListControl.DeleteAction += new Action(Del);
            //绑定右键菜单内容
            MenuItem menuItemEdit = (MenuItem)m_ListControl.dataGrid_RemindList.FindName("menuItem_Edit");//编辑菜单
            menuItemEdit.Click += new RoutedEventHandler(menuItem_Edit_Click);
            MenuItem menuItemDel = (MenuItem)m_ListControl.dataGrid_RemindList.FindName("menuItem_Delete");//删除菜单
            menuItemDel.Click += new RoutedEventHandler(menuItem_Delete_Click);
            // With no records, the editor opens first. The handler only acts on index 0, so the
            // editor keeps its constructor defaults.
            if (m_ListControl.remindList.Count <= 0)
            {
                tabControl_Remind.SelectedIndex = 1;
            }


        }

        //当前选中Tabitem项改变事件
        private void tabControl_Remind_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //判断是否为第一个tab项
            if (this.tabControl_Remind.SelectedIndex == 0)//设置状态为1-新增
            {
                // SelectionChanged is a bubbling routed event, so this handler also runs for
                // selection changes inside the tabs, such as in the grid. The index check limits
                // the reset to times when the list tab is showing. The reset restores add mode and
                // the defaults RemindEditControl sets in its constructor.
                CurrentStatu = 1;
                TabItem tabitem = (TabItem)tabControl_Remind.Items[1];
                tabitem.Header = "新增提醒";
                m_EditControl.txt_Title.Text = "";
                m_EditControl.txt_Remarks.Text = "";
                m_EditControl.radio_Repeat.IsChecked = true;
                m_EditControl.cbox_RemindHour.SelectedValue = 10;
                m_EditControl.cbox_RemindMinute.SelectedValue = 10;
                m_EditControl.datep_Date.SelectedDate = DateTime.Now;
                // Week boxes are cleared here because edit() only ever checks boxes. Without this,
                // ticks from a previously edited record would carry into the next add or edit.
                foreach (UIElement control in m_EditControl.sp_WeekCheckBox.Children)
                {
                    if (control is CheckBox)
                    {
                        CheckBox cb = control as CheckBox;
                        cb.IsChecked = false;
                    }
                }
            }
        }


        //编辑\新增界面（tabitem2）事件代码
        #region 编辑\新增界面（tabitem2）事件
        //保存按钮，
        private void bnt_Save_Click(object sender, RoutedEventArgs e)
        {
            RemindModel model = new RemindModel();

            // A title that is empty or only whitespace stops the save before anything is written.
            if (m_EditControl.txt_Title.Text.Trim().Length <= 0)
            {
                PromptWindow pw = new PromptWindow();
                pw.SetPromptText("请输入标题!");
                // The save stops here however the prompt is closed.
                pw.ShowDialog();
                m_EditControl.txt_Title.Focus();
                return;
            }

            //提醒方式为按照周提醒，则判断是否选择 周几
            if (m_EditControl.radio_Week.IsChecked == true)
            {
                // This foreach casts each child of sp_WeekCheckBox to ContentControl, so every
                // child must be one or the loop throws InvalidCastException.
                foreach (ContentControl control in m_EditControl.sp_WeekCheckBox.Children)
                {
                    if (control is CheckBox)
                    {
                        CheckBox cb = control as CheckBox;
                        if (cb.IsChecked == true)
                        {
                            // Adding the Tags equals OR-ing them only while each box carries a
                            // distinct single bit. For example, Monday (1) plus Wednesday (4)
                            // gives 5, which the list decodes as 周一 and 周三.
                            model.Week += DigitalConvert.ToInt(cb.Tag);
                        }
                    }
                }
                if (model.Week <= 0)
                {
                    //为0未选择
                    PromptWindow pw = new PromptWindow();
                    pw.SetPromptText("请选择星期!");
                    // As with the title check, the save stops however the prompt is closed.
                    pw.ShowDialog();
                    return;
                }
            }

            model.Title = m_EditControl.txt_Title.Text.Trim();
            model.Type = m_EditControl.radio_Repeat.IsChecked == true ? 1 : (m_EditControl.radio_Specified.IsChecked == true ? 2 : 3);

#region 提醒时间

            switch (model.Type)
            {
                case 1:
                    // Types 1 and 3 store today's date with the chosen hour and minute and zero
                    // seconds. The list shows no date for either type.
                    model.RemindTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DigitalConvert.ToInt(m_EditControl.cbox_RemindHour.Text), DigitalConvert.ToInt(m_EditControl.cbox_RemindMinute.Text), 0); 
                    break;
                case 2:
                    // Only the specified-date type reads the DatePicker. A cleared picker stops the
                    // save with a prompt, as the title check does.
                    if (m_EditControl.datep_Date.SelectedDate == null)
                    {
                        PromptWindow pw = new PromptWindow();
                        pw.SetPromptText("请选择日期!");
                        pw.ShowDialog();
                        return;
                    }
                    // The day comes from the picker and the time from the two combo boxes. Picking
                    // a day with hour 8 and minute 30 stores that day at 08:30:00.
                    model.RemindTime = new DateTime(m_EditControl.datep_Date.SelectedDate.Value.Year, m_EditControl.datep_Date.SelectedDate.Value.Month, m_EditControl.datep_Date.SelectedDate.Value.Day, DigitalConvert.ToInt(m_EditControl.cbox_RemindHour.Text), DigitalConvert.ToInt(m_EditControl.cbox_RemindMinute.Text), 0); 
                    break;
                case 3:
                    model.RemindTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DigitalConvert.ToInt(m_EditControl.cbox_RemindHour.Text), DigitalConvert.ToInt(m_EditControl.cbox_RemindMinute.Text), 0); 
                    break;

            }
 #endregion
            // 0 means enabled and any other value means disabled, the convention that the list's
            // Style and OpenStyleConverter read.
            model.IsOpen = m_EditControl.radio_isOpen.IsChecked == true ? 0 : 1;
            model.Remarks = m_EditControl.txt_Remarks.Text;
            // edit() copies the record's path into soundUrl, so an edit keeps the old sound unless
            // a new one is picked.
            model.SoundFileUrl = m_EditControl.soundUrl;
            //判断是否添加
            if (CurrentStatu == 1)
            {
                model.CreateTime = DateTime.Now;
                // On a successful Add, the switch to tab 0 fires the SelectionChanged handler,
                // which clears the editor and restores add mode. If Add returns 0 or less, the
                // editor keeps its input, though the list still rebinds below.
                if (remindDAL.Add(model) > 0)
                {
                    tabControl_Remind.SelectedIndex = 0;
                }
            }
            else
            {
                //编辑
                model.ID = m_Selectitem.ID;
                // Update's result is not checked. The switch back to the list, and with it the
                // editor reset, happens either way.
                remindDAL.Update(model);
                tabControl_Remind.SelectedIndex = 0;
            }

            m_ListControl.DataBind(); //刷新页面数据
            TabItem tabItem = (TabItem)tabControl_Remind.Items[1];
            tabItem.Header = "新增提醒";

            // Stops a preview started with the editor's Listen button so it doesn't keep playing
            // after the save.
            if (m_EditControl.m_Meplayer != null)
            {
                m_EditControl.m_Meplayer.Close();
                m_EditControl.m_Meplayer = null;
            }

        }

        //取消按钮
        private void bnt_Cancel_Click(object sender, RoutedEventArgs e)
        {
            tabControl_Remind.SelectedIndex = 0;
            // With the grid selection cleared, a later Edit or Delete does nothing until a row is
            // chosen again, since both read SelectedItem and skip null.
            m_ListControl.dataGrid_RemindList.SelectedIndex = -1;
            TabItem tabItem = (TabItem)tabControl_Remind.Items[1];
            tabItem.Header = "新增提醒";
            CurrentStatu = 1;
        }

        #endregion

        #region  RemindControl List页面显示子控件（提醒列表页）

        //编辑菜单事件触发
        private void menuItem_Edit_Click(object sender, RoutedEventArgs e)
        {
            edit();
        }


        //编辑数据
        private void edit()
        {
            // The row comes from the grid selection, not from the caller. With nothing selected
            // this is null, and neither the tab nor the mode changes.
            m_Selectitem = (RemindModel)m_ListControl.dataGrid_RemindList.SelectedItem;
            if (m_Selectitem != null)
            {
                // The tab switch comes first because the handler resets only on index 0. That way
                // the fields filled in below are not overwritten.
                tabControl_Remind.SelectedIndex = 1;
                TabItem tabItem = (TabItem)tabControl_Remind.Items[1];
                tabItem.Header = "编辑提醒";
                CurrentStatu = 2;

                switch (m_Selectitem.Type)
                {
                    case 1:
                        m_EditControl.radio_Repeat.IsChecked = true;
                        break;
                    case 2:
                        m_EditControl.radio_Specified.IsChecked = true;
                        m_EditControl.datep_Date.SelectedDate = m_Selectitem.RemindTime;
                        break;
                    case 3:
                        m_EditControl.radio_Week.IsChecked = true;
                        // A set bit in Week checks the box whose Tag holds that bit, so Week 5
                        // checks the boxes tagged 1 and 4. Unchecking is left to the tab-0 reset.
                        foreach (ContentControl control in m_EditControl.sp_WeekCheckBox.Children)
                        {
                            if (control is CheckBox)
                            {
                                CheckBox cb = control as CheckBox;
                                if ((m_Selectitem.Week & DigitalConvert.ToInt(cb.Tag)) != 0)
                                {
                                    cb.IsChecked = true;
                                }
                            }
                        }
                        break;
                }
                // Both state radios are set from IsOpen, so a disabled record loads with 禁用 checked.
                m_EditControl.radio_isOpen.IsChecked = m_Selectitem.IsOpen == 0;
                m_EditControl.radio_Ban.IsChecked = m_Selectitem.IsOpen != 0;
                m_EditControl.cbox_RemindHour.Text = m_Selectitem.RemindTime.Hour.ToString();
                m_EditControl.cbox_RemindMinute.Text = m_Selectitem.RemindTime.Minute.ToString();
                m_EditControl.txt_Title.Text = m_Selectitem.Title;
                m_EditControl.txt_Remarks.Text = m_Selectitem.Remarks;
                m_EditControl.soundUrl = m_Selectitem.SoundFileUrl;
            }
        }

        //删除菜单事件触发
        private void menuItem_Delete_Click(object sender, RoutedEventArgs e)
        {
            Del();
        }

        //删除操作
        private void Del()
        {
            // Deletes the selected row at once, with no prompt, then rebinds so the grid drops it.
            RemindModel model = (RemindModel)m_ListControl.dataGrid_RemindList.SelectedItem;
            if (model != null)
            {
                remindDAL.Delete(model.ID);
                m_ListControl.DataBind();
            }
        }

        #endregion
    }
}
