/*
 * A plain data holder for one product's brand, product, numeric ID and name. Unlike the
 * ViewDataBase models, its setters only store the value and raise no change notification.
 */
namespace CommonRegister.Models
{
    /// <summary>
    /// 产品信息
    /// </summary>
    public class ProductInfo
    {
        private string brand;

        public string Brand
        {
            get { return brand; }
            set { brand = value; }
        }
        private string product;

        public string Product
        {
            get { return product; }
            set { product = value; }
        }
        private int productID;

        public int ProductID
        {
            get { return productID; }
            set { productID = value; }
        }
        private string productName;

        /// <summary>
        /// 产品名称
        /// </summary>
        public string ProductName
        {
            get { return productName; }
            set { productName = value; }
        }

        /// <summary>
        /// This parameterless constructor lets a ProductInfo be created first and then filled in
        /// through the property setters.
        /// </summary>
        public ProductInfo()
        {
            
        }
    }

}
