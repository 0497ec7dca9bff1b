namespace LannoNix
{
    public class ItemInfo
    {
        public string itemCode { get; set; }
        public string itemName { get; set; }

        /// <summary>
        /// Stores both arguments as given; null or empty values are accepted.
        /// </summary>
        public ItemInfo(string itemCode, string itemName)
        {
            this.itemCode = itemCode;
            this.itemName = itemName;
        }
    }
}
