/*
 * Checks that both fields are filled, then posts them as a form to the login address. A reply with
 * a user object is stored in ShareManage.user, and the page goes on to the url in its query, which
 * navigateAfterLogin puts there. A reply without one alerts that the name or password is wrong,
 * and a failed request alerts a network problem.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Microsoft.Phone.Controls;
using Newtonsoft.Json.Linq;

namespace CalraZo.part
{
    /// <summary>
    /// Logs the user in, then goes on to the page named by the url in its query.
    /// </summary>
    public partial class LoginPage : PhoneApplicationPage
    {
        public LoginPage()
        {
            InitializeComponent();
        }

        private void loginButton_Click(object sender, RoutedEventArgs e)
        {
            if (usernameBox.Text.Length == 0 || passwordBox.Password.Length == 0)
            {
                Utils.Alert("请输入用户名和密码", "登录");
                return;
            }

            IDictionary<string, object> pars = new Dictionary<string, object>();
            pars["username"] = usernameBox.Text;
            pars["password"] = passwordBox.Password;
            new DownloadManager("http://www.cyvaria.com/api/v2/account/login", onData).OnError(onError).Post(pars);
        }

        private void onData(object sender, object e, string s)
        {
            // as JObject gives null both where "user" is missing and where it is not an object,
            // such as "user": null.
            JObject user = JObject.Parse(s)["user"] as JObject;
            if (user == null)
            {
                Utils.Alert("用户名或密码错误", "登录");
                return;
            }

            ShareManage.user = BaseModel.Parse<User>(user, new User());
            // Goes on to the page that navigateAfterLogin was asked to open.
            Utils.Navigate(this, Utils.GetQueryStringValue(this, "url"));
        }

        private void onError(object sender, object e, string s)
        {
            Utils.Alert("登录失败，请检查网络", "登录");
        }
    }
}
