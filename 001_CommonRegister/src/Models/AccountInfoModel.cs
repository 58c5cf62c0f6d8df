/*
 * Holds account view state: the product permissions and orders fetched from the server, plus a
 * flag for each fetch that is in progress. Each setter stores the value and then calls
 * RaisePropertyChanged with that property's name, so views bound to it can re-read it.
 */
using CommonRegister.Helpers;
using CommonRegister.Models.HttpJsons;
using TS.MvvmLight;

namespace CommonRegister.Models
{
    class AccountInfoModel:ViewDataBase
    {
        private ProductPermission[] _permissionsData;

        /// <summary>
        /// The array is replaced as a whole. Only assigning a new array goes through this setter
        /// and raises the notification. Changing an element in place does not.
        /// </summary>
        public ProductPermission[] PermissionsData
        {
            get { return _permissionsData; }
            set {
                _permissionsData = value;
                RaisePropertyChanged("PermissionsData");
            }
        }

        private ProductOrderInfo[] _ordersData;

        public ProductOrderInfo[] OrdersData
        {
            get { return _ordersData; }
            set { _ordersData = value;
            RaisePropertyChanged("OrdersData");
            }
        }

        private bool _isGettingOrders;
        /// <summary>
        /// 正在从服务器获取订单
        /// </summary>
        public bool IsGettingOrders
        {
            get { return _isGettingOrders; }
            set{
                _isGettingOrders = value;
                RaisePropertyChanged("IsGettingOrders");
            }
        }

        private bool _isGettingPermission;
        /// <summary>
        /// 正在从服务器校验证书
        /// </summary>
        public bool IsGettingPermission
        {
            get { return _isGettingPermission; }
            set {
                _isGettingPermission = value;
                RaisePropertyChanged("IsGettingPermission");
            }
        }

    }
  
}
