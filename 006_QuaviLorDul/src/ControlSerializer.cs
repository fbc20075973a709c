namespace QuaviLor.Dul
{
	/// <summary>
	/// Reads one control of the given type from a file holding just its element (a flow panel's
	/// child). Errors reach the caller, whose loader reports them.
	/// </summary>
	public class ControlSerializer
	{
		public static object Deserialize(System.Type type, string strFile)
		{
			System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(type, "http://www.schemas.example/xml/schema/dul.xsd");
			System.IO.StreamReader r = new System.IO.StreamReader(strFile);
			object theData = s.Deserialize(r);
			r.Close();
			return theData;
		}
	}
}
