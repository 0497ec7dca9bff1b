using System;
using System.IO;

namespace LannoNix
{
    public static class Constants
    {
        /// <summary>Per-position settings, beside the exe.</summary>
        public static readonly string ORDER_FILE_PATH = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "order.json");

        /// <summary>The window's trading settings, beside the exe.</summary>
        public static readonly string CONFIG_FILE_PATH = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.json");
    }
}
