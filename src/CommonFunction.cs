using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace LannoNix
{
    public static class CommonFunction
    {
        /// <summary>Appends a time-stamped line to the box; safe to call from any thread.</summary>
        public static void WriteMessage(TextBox textBox, string message)
        {
            if (textBox.InvokeRequired)
            {
                textBox.BeginInvoke(new Action(() => WriteMessage(textBox, message)));
                return;
            }
            textBox.AppendText("[" + DateTime.Now.ToString("HH:mm:ss") + "] " + message + Environment.NewLine);
        }

        public static void WriteFile(string path, string text)
        {
            File.WriteAllText(path, text, Encoding.UTF8);
        }

        /// <summary>The file's text, or "" when there is no file.</summary>
        public static string ReadFile(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8) : "";
        }
    }
}
