/*
 * Holds the bindable state of the account screen: the permission and order arrays from the account
 * queries, plus a busy flag for each query. Every setter stores the value and raises a change
 * notification under a literal property name, even when the value is unchanged. Those strings must
 * therefore be kept in step with the property names when renaming.
 */
using CommonRegister.Models.HttpJsons;

namespace CommonRegister.Models
{
   internal class AccountInfoViewData : ViewDataBase
    {
        /// <summary>
        /// Both arrays stay null until a query result is assigned.
        /// </summary>
        ProductPermission[] _permissionsData;
        ProductOrderInfo[] _ordersData;
        bool _isGettingOrders;
        bool _isGettingPermission;

        #region 注册界面数据绑定
        /// <summary>
        /// 授权信息
        /// </summary>
        public ProductPermission[] PermissionsData
        {
            get { return _permissionsData; }
            set
            {
                _permissionsData = value;
                OnPropertyChanged("PermissionsData");
            }
        }
        /// <summary>
        /// 激活账户的所有订单
        /// </summary>
        public ProductOrderInfo[] OrdersData
        {
            get { return _ordersData; }
            set
            {
                _ordersData = value;
                OnPropertyChanged("OrdersData");
            }
        }
        /// <summary>
        /// 正在获取订单信息
        /// </summary>
        public bool IsGettingOrders
        {
            get { return _isGettingOrders; }
            set
            {
                _isGettingOrders = value;
                OnPropertyChanged("IsGettingOrders");
            }
        }
        /// <summary>
        /// 正在获取权限信息
        /// </summary>
        public bool IsGettingPermission
        {
            get { return _isGettingPermission; }
            set
            {
                _isGettingPermission = value;
                OnPropertyChanged("IsGettingPermission");
            }
        }
        #endregion
    }

   
}
