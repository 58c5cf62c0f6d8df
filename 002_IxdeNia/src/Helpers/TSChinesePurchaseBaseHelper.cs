/*
 * Opens the modal WPF windows for buying, combo payment, order details and messages, and returns
 * the library version and a computer feature string. Each dialog is hidden from the taskbar,
 * centred on its owner and given corner radii from PriveDex. Most dialogs use the application's
 * main window as owner, while the message dialog uses the window the caller passes in. The
 * purchase dialog first calls BuyShowCountServer.InitServer with AidedBase.ProductMinPid and can
 * record a GAHelpers event. Apart from the message dialog, exceptions are logged through
 * AidedBase.LogProt and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using IxdeNia.Attibutes;
using IxdeNia.Helpers.Context;
using IxdeNia.Models;
using IxdeNia.Services;
using IxdeNia.Views;
using IxdeNia.Views.LinkText;

namespace IxdeNia.Helpers
{
    /// <summary>
    /// 砍价发起助手类
    /// </summary>
    public class TSChinesePurchaseBaseHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowPurchaseDialog() {// 显示购买对话框
            // The public entry always passes true, so the GAHelpers open-buy call always runs on
            // this path.
            ShowPurchaseDialog(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowPurchaseDialog(bool isGoShow) {
            try {
                AidedBase.LogProt?.Info("显示购买对话框！");
                // This runs before the dialog is built, so InitServer is called before ShowDialog
                // blocks the caller.
                StartBackgroundGetInformation(AidedBase.ProductMinPid);// 获取初始信息
                if (isGoShow)
                {
                    GAHelpers.GAOpenBuyDialog();
                }

                // ShowDialog blocks until the window closes. Any exception from construction or
                // display is caught below, so the caller gets no sign that the dialog failed.
                var buyDialog = new PriceAndOrderCreationView
                {
                    DataContext = new ViewModels.PriceAndOrderCreationViewModel(),
                    ShowInTaskbar = false,
                    Owner = Application.Current.MainWindow,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner
                };
                // Only this dialog also sets text box and button radii; the other dialogs set just
                // the window radius.
                CommonAttribute.SetCornerRadius(buyDialog, PriveDex.WinCornerRadius);
                CommonAttribute.SetTextboBoxCornerRadius(buyDialog, PriveDex.TextboBoxCornerRadius);// 文本框
                CommonAttribute.SetBtnCornerRadius(buyDialog, PriveDex.ButtonCornerRadius);
                buyDialog.ShowDialog();
            } catch (Exception e) {
                AidedBase.LogProt?.Error("显示购买对话框出现异常！ ", e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowProductComboPayDialog(ShoppingCart cartmsg, List<PaymentMethod> payment) {
            try {
                AidedBase.LogProt?.Info("显示功能组合支付对框！");
                var dialog = new BuyProductComboPayView();
                // The view model is given the dialog instance along with the cart and payment
                // list.
                dialog.DataContext = new ViewModels.BuyProductComboPayViewModel(cartmsg, payment, dialog);
                dialog.ShowInTaskbar = false;
                dialog.Owner = Application.Current.MainWindow;
                dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                CommonAttribute.SetCornerRadius(dialog, PriveDex.WinCornerRadius);
                dialog.ShowDialog();
            } catch (Exception e) {
                AidedBase.LogProt?.Error("显示功能组合支付对框！出现异常！", e);
            }
        }
        /// <summary>
        /// 显示订单支付信息
        /// </summary>
        /// <param name="order"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowPayOrderInformationDialog(OrderInformation order) {
            try {
                if (AidedBase.LogProt != null) {
                        AidedBase.LogProt?.Info("显示订单支付信息！");
                }
                // The order is handed only to the view model; nothing is read back after the
                // dialog closes.
                var dialog = new ActivationAndOrderDetailView {
                    DataContext = new ViewModels.ActivationAndOrderDetailViewModel(order)
                };
                dialog.ShowInTaskbar = false;
                dialog.Owner = Application.Current.MainWindow;
                dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                CommonAttribute.SetCornerRadius(dialog, PriveDex.WinCornerRadius);
                dialog.ShowDialog();
            } catch (Exception e) {
                AidedBase.LogProt?.Error("显示订单支付信息出现异常！ ", e);
            }
        }


        /// <summary>
        /// 显示消息对话框
        /// </summary>
        /// <param name="window"></param>
        /// <param name="select">样式</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ShowMassageDialog(Window window, string select = "UserDealPrivacyPolicy") {
            // There is no try/catch here, so errors from building or showing the window reach the
            // caller.
            if (AidedBase.LogProt != null) {
                AidedBase.LogProt.Info("显示对话框：" + select);
            }
            var dialog = new WinMessageForm {
                DataContext = new ViewModels.LinkText.WinMessageFormModel(select),
                ShowInTaskbar = false,
                Owner = window,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            CommonAttribute.SetCornerRadius(dialog, PriveDex.WinCornerRadius);
            var result = dialog.ShowDialog();
            // ShowDialog returns a nullable bool. Null and false both give false, so only a
            // DialogResult of exactly true counts as confirmed.
            return result == true;
        }

        #region 发起砍价服务
        /// <summary>
        /// 后台获取发起砍价商品
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartBackgroundGetInformation(int pid) {
            // ShowPurchaseDialog passes AidedBase.ProductMinPid here, and other callers may pass
            // their own pid.
            BuyShowCountServer.InitServer(pid);
        }
        #endregion


        #region TS生成器相关
        /// <summary>
        /// 获取 砍价库版本号
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetIxdeNiaVersion() {
            try {
                // Assembly versions have four parts, so the result looks like 2.3.0.0. Any failure
                // falls back to the fixed string below.
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            } catch (Exception e) {
                AidedBase.LogProt?.Error("获取购买库版本号", e);
                return "1.0.0.1";
            }
        }

        /// <summary>
        /// 获取 计算机特征
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetComputerInformation() {
            AidedBase.LogProt?.Info("获取计算机特征");
            // Leading and trailing whitespace is stripped so callers get the bare value.
            return AidedBase.ComputerInformation().Trim();
        }

        #endregion

    }
}
