/*
 * Holds a fixed display text and tag, and returns the text from ToString so list controls show the
 * text for each item.
 */
using System.Windows.Forms;


namespace QuaviLor.Dashboard.Installer
{
	public class CheckBoxItem
	{
		private string strText = "";
		private string strTag = "";

		public string Text
		{
			get
			{
				return this.strText;
			}
		}
		public string Tag
		{
			get
			{
				return this.strTag;
			}
		}

		public CheckBoxItem(string txt, string tag)
		{
			strText = txt;
			strTag = tag;
		}
		public override string ToString()
		{
			return strText;
		}
	}
}
