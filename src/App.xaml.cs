/*
 * Sets up the phone application. The constructor hooks the unhandled-exception handler, runs XAML
 * initialisation, then builds the root frame. With a debugger attached, it also shows the
 * frame-rate counter and turns off idle detection. The frame is created without being shown and
 * becomes RootVisual only after its first Navigated event, when a one-shot handler swaps it in and
 * unhooks itself. Navigation failures and unhandled exceptions only break into an attached
 * debugger, and the four lifecycle handlers have empty bodies.
 */
using System;
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Windows.Markup;
using System.IO.IsolatedStorage;

namespace CalraZo
{
    public partial class App : Application
    {
        /// <summary>
        /// 提供对电话应用程序的根框架的轻松访问。
        /// </summary>
        /// <returns>电话应用程序的根框架。</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// 构造对象应用程序。
        /// </summary>
        public App()
        {
            // 全局处理未捕获的异常。
            UnhandledException += Application_UnhandledException;

            // 标准 XAML 初始化
            InitializeComponent();
            
            // 特定于电话的初始化
            InitializePhoneApplication();

            // 调试时显示图形分析信息。
            if (Debugger.IsAttached)
            {
                // 显示当前帧速率计数器。
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                // 通过禁用应用程序空闲检测，
                // 防止将应用程序检测应用程序闲置。
                // 注意: 仅在调试模式下使用此设置。
                // 禁用用户空闲检测的应用程序用户在不使用时
                // 不会锁定电话，应负责提供退出机制
                // 以便用户可以从应用程序退出。
                PhoneApplicationService.Current.UserIdleDetectionMode = Microsoft.Phone.Shell.IdleDetectionMode.Disabled;
            }
        }
        
        /// <summary>
        /// Empty body: nothing is loaded or restored at launch, activation, deactivation or
        /// closing, so all start-up work happens in the constructor.
        /// </summary>
        private void Application_Launching(object sender, LaunchingEventArgs e)  //启动时运行
        {
        }

        // 应用程序被激活(用户操作切换过来)时执行的代码
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        // 应用程序停用(用户操作切换走时)时执行的代码
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        // 关闭应用程序时执行的代码
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        /// <summary>
        /// Acts only when a debugger is attached; e.Handled is never set here, so the failure is
        /// left unhandled.
        /// </summary>
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // 导航到新页面失败时出现 - 断开调试器
                Debugger.Break();
            }
        }

        // 出现未捕获异常时执行的代码
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // Without a debugger, nothing happens and e.Handled stays unset, so the exception is
            // not marked handled by this method.
            if (Debugger.IsAttached)
            {
                // 出现未处理的异常，断开调试器，断点使用 Exception e
                Debugger.Break();
            }
        }

        #region 特定于 Phone 的应用程序初始化

        // 避免重复的应用程序初始化
        private bool phoneApplicationInitialized = false;

        // 不要将其他任何代码添加到此方法
        private void InitializePhoneApplication()
        {
            // Guard so a second call cannot create another frame or attach the Navigated and
            // NavigationFailed handlers twice.
            if (phoneApplicationInitialized)
                return;
            
            // 创建框架但先不要将它设置为 RootVisual；这使得
            // 启动屏幕保持活动状态，直到准备好呈现应用程序
            RootFrame = new PhoneApplicationFrame();
            // RootVisual is assigned only after the first navigation completes, so the splash
            // screen stays up until a page is ready.
            RootFrame.Navigated += CompleteInitializePhoneApplication;
            
            // 处理导航失败
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // 确保不会再次执行此初始化
            phoneApplicationInitialized = true;
        }

        // 除非需要，否则不要将任何其他代码添加到此方法
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // 将框架设置为 RootVisual，以便开始呈现应用程序
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // 取消处理程序，因为不再需要该处理程序
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }
        #endregion
    }
}
