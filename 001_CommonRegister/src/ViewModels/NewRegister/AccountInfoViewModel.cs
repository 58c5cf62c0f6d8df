/*
 * Fetches the logged-in account's product permissions and orders over HTTP on a worker, then
 * copies the results into bindable properties that drive the list and no-data views. Refresh takes
 * an operation string, reads the access token from NewRegisterBuyHelper.UserInfo and starts the
 * matching fetch. The fetch stores the response in Model.PermissionsData or Model.OrdersData from
 * inside the HTTP callback and clears its busy flag. VMProcessEnded, keyed by the same operation
 * type given to MultiThreadRun, loads that model data into the properties and records a success or
 * fail analytics event.
 */
using CommonRegister.Enums;
using CommonRegister.Helpers;
using CommonRegister.HelpersInternal;
using CommonRegister.Models;
using CommonRegister.Models.HttpJsons;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace CommonRegister.ViewModels.NewRegister
{
    internal class AccountInfoViewModel : ViewModelBase<AccountInfoModel>
    {
        #region 字段

        /// <summary>
        /// Backing fields for the bound properties below; each setter raises change notification,
        /// so assign through the property rather than the field.
        /// </summary>
        private Visibility _noDataContorlVisible;
        private bool _isNoDataControlEnable;
        private ProductOrderInfo[] _orders;
        private ProductPermission[] _permissions;

        #endregion

        #region 方法

        /// <summary>
        /// 获取当前登录账号的有效商品权限
        /// </summary>
        /// <param name="token">token</param>
        public void GetAccountPermissions(string token)
        {
            if (Model.IsGettingPermission) return;

            // The flag is set before the worker is queued, so a second call made before the
            // worker starts is turned away by the guard above.
            Model.IsGettingPermission = true;
            // The lambda's return value, the result of the HTTP call, is what MultiThreadRun
            // receives for this operation type.
            MultiThreadRun(EnumCommonRegisterOperateType.GetPermissions, () =>
            {
                var sw = new Stopwatch();
                sw.Start();

                // The callback stores the products array; a null response body leaves
                // PermissionsData null through the null-conditional access.
                var result = HttpClientHelper.GetInfo<AccountPermissionsResponseData>(token, AccountApi.ProductsPermissionsApi, null, responsejson => Model.PermissionsData = responsejson?.products);
                sw.Stop();
                // When no data arrived and the call returned early, the worker sleeps for the rest
                // of two seconds, so the busy flag stays set at least that long. For example, a
                // reply after 500 ms sleeps 1500 ms. The cast is safe because the remainder is
                // always below 2000.
                if (Model.PermissionsData == null && sw.ElapsedMilliseconds < 2000)
                {
                    System.Threading.Thread.Sleep((int)(2000 - sw.ElapsedMilliseconds));
                }

                // The flag is cleared only after the pad, so a repeat call during the sleep is
                // still turned away.
                Model.IsGettingPermission = false;
                return result;
            }, null);
        }

        /// <summary>
        /// 获取账户中心订单数据
        /// </summary>
        /// <param name="token">token</param>
        internal void GetAccountOrders(string token)
        {
            // Same single-request guard as for permissions, using the separate IsGettingOrders
            // flag, so an orders fetch and a permissions fetch can run at once.
            if (Model.IsGettingOrders) return;

            Model.IsGettingOrders = true;
            MultiThreadRun(EnumCommonRegisterOperateType.GetOrders, () =>
            {
                var sw = new Stopwatch();
                sw.Start();

                // Orders are sorted newest first by create_time before being stored; a response
                // with no orders array yields null, the "no orders" state.
                var result = HttpClientHelper.GetInfo<AccountOrdersResponseData>(token, AccountApi.OrdersApi, null, responsejson => Model.OrdersData = responsejson?.orders?.OrderByDescending(x => x.create_time).ToArray());
                sw.Stop();
                // Same two-second minimum as the permissions fetch, applied when OrdersData is
                // null.
                if (Model.OrdersData == null && sw.ElapsedMilliseconds < 2000)
                {
                    System.Threading.Thread.Sleep((int)(2000 - sw.ElapsedMilliseconds));
                }

                Model.IsGettingOrders = false;
                return result;
            }, null);
        }

        #endregion

        #region 属性

        /// <summary>
        /// 无数据提示控件显示标记
        /// </summary>
        public Visibility NoDataContorlVisible
        {
            get { return _noDataContorlVisible; }
            set
            {
                _noDataContorlVisible = value;
                // The string must match the property name exactly, or bindings to it will not
                // update.
                RaisePropertyChanged("NoDataContorlVisible");
            }
        }

        /// <summary>
        /// 无数据提示控件的预约控件是否显示
        /// </summary>
        public bool IsNoDataControlEnable
        {
            get { return _isNoDataControlEnable; }
            set
            {
                _isNoDataControlEnable = value;
                RaisePropertyChanged("IsNoDataControlEnable");
            }
        }

        /// <summary>
        /// 订单数据
        /// </summary>
        public ProductOrderInfo[] Orders
        {
            get { return _orders; }
            set
            {
                _orders = value;
                RaisePropertyChanged("Orders");
            }
        }

        /// <summary>
        /// 权限数据
        /// </summary>
        public ProductPermission[] Permissions
        {
            get { return _permissions; }
            set
            {
                _permissions = value;
                RaisePropertyChanged("Permissions");
            }
        }

        /// <summary>
        /// 再订一份/再购买命令
        /// </summary>
        public VMCommand BuyAgainCommand
        {
            get
            {
                // A new command is built on each read; its parameter is ignored and it always
                // opens the purchase flow with the AccountCenter buy type.
                return new VMCommand((p) => CommonUrlAction.OnOfficalBuyProduct(EnumBuyType.AccountCenter));
            }
        }

        #endregion

        #region 构造函数

        public AccountInfoViewModel() : base()
        {
            // The no-data control starts hidden and is shown only when an orders fetch ends with a
            // nonzero ResultValue.
            _noDataContorlVisible = Visibility.Collapsed;
        }

        #endregion

        #region 载入数据

        /// <summary>
        /// 载入订单数据
        /// </summary>
        private void LoadOrdersData()
        {
            var orders = Model.OrdersData;
            

            // A ResultValue of 0 takes the data path. Any other value shows the no-data control
            // and leaves Orders unchanged, so an earlier list stays bound.
            if (Model.ResultValue == 0)
            {
                NoDataContorlVisible = Visibility.Collapsed;
                // Both null and an empty array end as null, giving the view one "no orders" state.
                if (orders == null || orders.Length == 0)
                {
                    LogHelper.WriteLog("订单数据为空");
                    Orders = null;
                }
                else
                {
                    Orders = orders;
                }
            }
            else
            {
                NoDataContorlVisible = Visibility.Visible;
            }
        }

        /// <summary>
        /// 载入权限数据
        /// </summary>
        private void LoadPermissionsData()
        {
            var permissons = Model.PermissionsData;
         

            // Null and empty arrays both become null. Unlike orders, ResultValue is not checked
            // here and the no-data control's visibility is left as it is.
            if (permissons != null)
            {
                if (permissons.Length > 0)
                {
                    Permissions = permissons;
                }
                else
                {
                    Permissions = null;
                }
            }
            else
            {
                Permissions = null;
            }
        }

        #endregion

        #region VM框架 / 处理检查

        protected override void VMOperateStarted(EnumCommonRegisterOperateType operatetype, VMArg<object, bool> arg, ViewDataBase viewdata)
        {
            base.VMOperateStarted(operatetype, arg, viewdata);
        }

        protected override void VMProcessEnded(EnumCommonRegisterOperateType operatetype, ViewDataBase viewData)
        {
            base.VMProcessEnded(operatetype, viewData);

            // Other operation types get only the base handling.
            switch (operatetype)
            {
                case EnumCommonRegisterOperateType.GetPermissions:
                    {
                        // Set to true at the end of either fetch, whatever the result; this class
                        // never sets it back to false.
                        IsNoDataControlEnable = true;
                        LoadPermissionsData();

                        // The analytics outcome follows viewData.ResultType, not the data, so an
                        // OK result with no permissions still logs Success.
                        if (viewData.ResultType == EnumResultType.OK)
                        {
                            CommonUrlAction.OnGACollect("AccountPermissions", "PermissionsResult", "Success");
                        }
                        else
                        {
                            CommonUrlAction.OnGACollect("AccountPermissions", "PermissionsResult", "Fail");
                        }
                        break;
                    }
                case EnumCommonRegisterOperateType.GetOrders:
                    {
                        IsNoDataControlEnable = true;
                        LoadOrdersData();

                        if (viewData.ResultType == EnumResultType.OK)
                        {
                            CommonUrlAction.OnGACollect("AccountOrders", "OrdersResult", "Success");
                        }
                        else
                        {
                            CommonUrlAction.OnGACollect("AccountOrders", "OrdersResult", "Fail");
                        }
                        break;
                    }
            }
        }

        protected override void VMResult(EnumResultType resultType, ViewDataBase viewData)
        {
            base.VMResult(resultType, viewData);
        }

        /// <summary>
        /// 刷新使用logon界面的登录返回数据
        /// </summary>
        /// <param name="para"></param>
        protected override void Refresh(object para)
        {
            base.Refresh(para);

            // A non-string para throws InvalidCastException. A null para gives a null operation,
            // which matches neither branch and does nothing.
            var operation = (string)para;
            var LogOnResponseData = NewRegisterBuyHelper.UserInfo;
            string atoken = string.Empty;
            string ctoken = string.Empty;

            if (operation == "GetPermissions")
            {
                // The refresh event is logged before the login check, so it is recorded even with
                // no user. The request event is logged only when a token is available.
                CommonUrlAction.OnGACollect("AccountPermissions", "RefreshPermissions", "");
                if (LogOnResponseData == null) return;
                atoken = NewRegisterBuyHelper.UserInfo.access_token;
                CommonUrlAction.OnGACollect("AccountPermissions", "RequestPermissions", "");
                GetAccountPermissions(atoken);
            }
            else if (operation == "GetOrders")
            {
                CommonUrlAction.OnGACollect("AccountOrders", "RefreshOrders", "");
                if (LogOnResponseData == null) return;
                // Orders use the same access_token as permissions.
                ctoken = NewRegisterBuyHelper.UserInfo.access_token;
                CommonUrlAction.OnGACollect("AccountOrders", "RequestOrders", "");
                GetAccountOrders(ctoken);
            }
        }

        #endregion
    }
}
