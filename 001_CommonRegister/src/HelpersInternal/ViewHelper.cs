/*
 * Static WPF view helpers. They read a resource as text and walk the visual tree, either to find a
 * child or to apply a flow direction to a whole subtree. They also clip an element to a circle or
 * a rounded rectangle sized from its current actual size.
 */
using System.Windows;
using System.Windows.Media;

namespace CommonRegister.HelpersInternal
{
    internal class ViewHelper
    {
        /// <summary>
        /// 通过资源键值获取资源字符串
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetResource(string key)
        {
            return Application.Current.TryFindResource(key).ToString();
        }

        /// <summary>
        /// 搜索指定控件的所有子元素
        /// </summary>
        /// <typeparam name="T">要搜索的元素的类型,必须是FrameworkElement的派生类</typeparam>
        /// <param name="parent">父元素</param>
        /// <param name="childName">要搜索的子元素的名称,可空</param>
        /// <returns>搜索结果</returns>
        internal static T GetChildElement<T>(DependencyObject parent, string childName = "")
          where T : FrameworkElement
        {
            int count = VisualTreeHelper.GetChildrenCount(parent); //获取子元素的集合
            for (int i = 0; i < count; i++) //进行一对循环遍历
            {
                DependencyObject depObj = VisualTreeHelper.GetChild(parent, i); //获取某个子元素
                //如果得到的该子元素类型为我们所期望的且满足名字的条件时,返回该元素
                if ((depObj.GetType() == typeof(T)) && ((((T)depObj).Name == childName) || (childName == "")))
                {
                    return (T)depObj;
                }
                else //否则,利用递归的方式继续查找
                {
                    var target = GetChildElement<T>(depObj, childName);
                    if (target != null)
                        return target; //循环查找
                }
            }
            return null; //如果没有找到,则返回null
        }

        /// <summary>
        /// 设置某元素及其子元素的流方向样式
        /// </summary>
        /// <param name="parent">元素</param>
        /// <param name="value">流方向样式值</param>
        internal static void SetFlowDirection(DependencyObject parent, FlowDirection value)
        {
            FrameworkElement element = parent as FrameworkElement;
            if (element != null)
            {
                // Nodes that are not FrameworkElements are skipped, but their descendants are
                // still visited and set.
                element.FlowDirection = value;
            }
            int count = VisualTreeHelper.GetChildrenCount(parent); //获取子元素的集合
            for (int i = 0; i < count; i++) //进行一对循环遍历
            {
                DependencyObject depObj = VisualTreeHelper.GetChild(parent, i);
                SetFlowDirection(depObj, value);
            }
        }

        /// <summary>
        /// 元素裁剪为圆形
        /// </summary>
        /// <param name="fe"></param>
        internal static void ClipCircle(FrameworkElement fe)
        {
            // The ellipse fills the element: a 100 by 60 element gets centre (50, 30) with radii
            // 50 and 30. Before layout, ActualWidth and ActualHeight are zero.
            double x = fe.ActualWidth / 2;
            double y = fe.ActualHeight / 2;
            fe.Clip = new EllipseGeometry(new Point(x, y), x, y);
        }

        /// <summary>
        /// 元素边角剪裁
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="radiusX"></param>
        internal static void ClipCornerRadius(FrameworkElement grid, double radiusX)
        {
            if (radiusX < 0)
            {
                radiusX = 0;
            }
            if (grid != null)
            {
                // radiusX acts as a corner diameter, so passing 20 rounds each corner with radius
                // 10.
                grid.Clip = new RectangleGeometry(new System.Windows.Rect(0, 0, grid.ActualWidth, grid.ActualHeight), radiusX / 2, radiusX / 2);
            }
        }
    }
}
