using System.Xml.Serialization;

namespace QuaviLor.Dul
{
	/// <summary>
	/// A plain class: &lt;DulClass&gt;&lt;Code&gt;...&lt;/Code&gt;&lt;/DulClass&gt;, the code a
	/// whole compilation unit. The same element stands alone or inside an Assembly file.
	/// </summary>
	[XmlRoot("DulClass")]
	public class DulClass
	{
		[XmlElement("Code")]
		public string Code = "";

		/// <summary>
		/// The loaded class: this object until Deserialize replaces it with the file's.
		/// </summary>
		[XmlIgnore]
		public DulClass data;

		public DulClass() { data = this; }
		public void Deserialize( string Filename ) { DulClassSerializer.Deserialize (ref data, Filename); }
	}

	public class DulClassSerializer
	{
		public static void Deserialize(ref DulClass theData, string strFile)
		{
			try
			{
				theData = (DulClass)ControlSerializer.Deserialize(typeof(DulClass), strFile);
			}
			catch (System.InvalidOperationException ex) {System.Windows.Forms.MessageBox.Show(ex.ToString()); }
		}
	}
}
