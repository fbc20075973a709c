/*
 * Describes a progress bar and emits assignments for its maximum, minimum, value and step,
 * followed by base control output. Attributes carry the defaults 0, 100, 0 and 1.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace QuaviLor.Dul
{
	/// <summary>
	/// Summary description for Progressbar.
	/// </summary>
	[XmlRoot("Progressbar")]
	public class DulProgressbar : DulControl
	{
		/// <summary>
		/// -1 marks an element as absent, so an element whose value is -1 cannot override the
		/// attribute.
		/// </summary>
		[XmlElement("Value")] public int Value2 = -1;
		[XmlElement("Maximum")] public int Maximum2 = -1;
		[XmlElement("Minimum")] public int Minimum2 = -1;
		[XmlElement("Step")] public int Step2 = -1;
		[XmlAttribute("value")] public int Value = 0;
		[XmlAttribute("maximum")] public int Maximum = 100;
		[XmlAttribute("minimum")] public int Minimum = 0;
		[XmlAttribute("step")] public int Step = 1;
		public DulProgressbar()
		{
		}
		public override void PrepareForCreation()
		{
			base.PrepareForCreation();
			// Example: <Maximum>50</Maximum> sets Maximum2 to 50, which replaces the default of
			// 100.
			if(Value2 != -1) Value = Value2;
			if(Maximum2 != -1) Maximum = Maximum2;
			if(Minimum2 != -1) Minimum = Minimum2;
			if(Step2 != -1) Step = Step2;
		}

		public override string GetSource()
		{	
			return GetSource(Parent);
		}
		public override string GetSource(string strParent)
		{
			string temp;
			// Maximum and Minimum are emitted before Value, so Value is assigned after the range
			// is set.
			temp = id + ".Maximum = " + Maximum.ToString() + ";" + Environment.NewLine;
			temp = temp + id + ".Minimum = " + Minimum.ToString() + ";" + Environment.NewLine;
			temp = temp + id + ".Value = " + Value.ToString() + ";" + Environment.NewLine;
			temp = temp + id + ".Step = " + Step.ToString() + ";" + Environment.NewLine;
			temp = temp + base.GetSource(strParent);
			return temp;
		}
	}
}
