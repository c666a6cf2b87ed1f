/*
 * Holds one job offer read from XML: its name, description, the node's raw XML, and a
 * JobOfferDefinition parsed from the same node. The XML constructor throws on failure, and
 * CreateObject wraps it to return null instead.
 */
using System;
using System.ComponentModel;
using System.Xml;
using LorroTra.X;

namespace LorroTra {
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class JobOfferXmlDefinition {
		public string Name { get; set; }
		public string Description { get; set; }
		public string Xml { get; set; }
		/// <summary>
		/// Created on first read, so ReadFromXml always has an instance to fill.
		/// </summary>
		public JobOfferDefinition JobOffer {
			get {
				if (jobOffer == null) jobOffer = new JobOfferDefinition();
				return jobOffer;
			}
			set { jobOffer = value; }
		}
		private JobOfferDefinition jobOffer;

		static JobOfferXmlDefinition() => LicenseManager.Validate(typeof(JobOfferXmlDefinition));
		public JobOfferXmlDefinition() {
			jobOffer = null;
		}
		public JobOfferXmlDefinition(XmlNode xmlNode, string xPath) {
			jobOffer = null;
			// The generic exception stands in for every failure, because ReadFromXml only returns
			// false.
			if (!ReadFromXml(xmlNode, xPath)) throw new Exception("Import of job-offer failed!");
		}
		public bool ReadFromXml(XmlNode xmlNode, string xPath) {
			XmlNode node = xmlNode.GetNode(xPath);
			// A missing node fails without reporting; exceptions while reading are reported and
			// also give false. Fields set before the exception keep their new values.
			if (node == null) return false;
			try {
				Name = node.GetString("name");
				// A trailing "_job" is removed, so "mining_job" becomes "mining".
				if (Name.EndsWith("_job")) Name = Name.Substring(0, Name.Length - 4);
				Description = node.GetString("description").Replace(Environment.NewLine, "\r\n");
				JobOffer.ReadFromXml(node, null);
				Xml = node.OuterXml;
			} catch (Exception ex) {
				App.ReportException(ex);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Reports the construction failure and returns null, so callers must check for null.
		/// </summary>
		public static JobOfferXmlDefinition CreateObject(XmlNode xmlNode, string xPath) {
			try {
				return new JobOfferXmlDefinition(xmlNode, xPath);
			} catch (Exception ex) {
				App.ReportException(ex);
				return null;
			}
		}
	}
}
