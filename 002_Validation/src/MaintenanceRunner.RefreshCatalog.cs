using System;
using System.IO;
using System.Xml;

namespace Validation {
     public static partial class MaintenanceRunner {
        /// <summary>
        /// Returns false only when a required node is missing from the catalog; otherwise rebuilds
        /// StateHolder.Texts from the local or downloaded copy and returns true.
        /// </summary>
        public static bool RefreshCatalog (string dirName , bool forceDownload = false) {

			if ( StateHolder.Texts == null ) {
				StateHolder.Texts = new IndexedStrings();
			}

			string d = StateHolder.LocalRootPath +StringTable.Decode (  1674140)+ dirName + StringTable.Decode (  311946);

			string e = "";

			string en = RegistryHelper.ReadValue (StringTable.Decode (  253436) + StateHolder.RegistrySubKey , StringTable.Decode (  1674140)+ dirName + StringTable.Decode (  1674151));

			// あるバージョンまで[update_date]の更新日付の比較をしていたはずだが、
			// しかし、[update_date]の日付比較での更新の対処が止められている可能性がある。
			// ここでは、[update_date]を[今日 - 2日]で初期化

			DateTime k = DateTime.Today.Subtract(new TimeSpan(2,0,0,0,0));

			string[] q = en.Split(new string[] { StringTable.Decode (  133017)}, StringSplitOptions.None);

			// Only a stored value splitting into exactly three parts replaces the default of two
			// days ago, so a missing or malformed entry always forces a server check.
			if (q.GetUpperBound(0) == 2) {
				k = new DateTime(int.Parse(q[0]), int.Parse(q[1]), int.Parse(q[2]), 0,0,0);
			}

			string s = RegistryHelper.ReadValue (StringTable.Decode (  253436) + StateHolder.RegistrySubKey, StringTable.Decode (  1674140)+ dirName + StringTable.Decode (  1674162));

			// The stored checksum is sent only if it is 32 characters and the cached file exists,
			// so a lost file makes the server treat the client as having nothing.
			if (s.Length == 32) {
				if (File.Exists(d)) {
					e = s;
				}
			}

			XmlDocument xml_doc0 = new XmlDocument();
			xml_doc0.XmlResolver = null;

			StateHolder.CurrentDirName = dirName;

			bool use_local = false;

			if (!forceDownload) {

				// The cache is read without contacting the server only when today's check is
				// already recorded and a checksum is known.
				if (k == DateTime.Today) {
					if (e != "" ) {
						xml_doc0.Load(d);
						use_local = true;
					}
				}
			}

			if (!use_local) {

				string txt = BillingService.DownloadXml (dirName, e);

				// テキストが空の場合（更新されていない場合）は、サーバ側からXMLファイルが取得できなかったか、ローカルXMLファイルの[md5]が合致していない。
				if (txt != "") {
					xml_doc0.LoadXml(txt);
					XmlNode xml_node9 = xml_doc0.SelectSingleNode(StringTable.Decode (  1674171));
					if ( xml_node9 == null) {
						return false;
					}
					string c_o = xml_node9.InnerText;

					// サーバXMLの[md5]がローカルXMLの[md5]と合致していない場合、XMLの読み込み段階で問題あり、[md5]再設定が必要
					if (c_o != e) {
						RegistryHelper.WriteValue (StringTable.Decode (  253436) + StateHolder.RegistrySubKey, StringTable.Decode (  1674140)+ dirName + StringTable.Decode (  1674162), c_o, false);
						StreamWriter writer22 = new StreamWriter(StateHolder.LocalRootPath + StringTable.Decode (  1674140)+ dirName + StringTable.Decode (  311946));
						writer22.WriteLine(txt);
						writer22.Close();
					} else {
						xml_doc0.Load(d);
					}

				 }else {
					xml_doc0.Load(d);
				 }

				// The check date is recorded even when the cached copy was reused, so the next
				// server check waits until tomorrow.
				RegistryHelper.WriteValue (StringTable.Decode (  253436) + StateHolder.RegistrySubKey, StringTable.Decode (  1674140)+ dirName + StringTable.Decode (  1674151),  DateTime.Now.ToString(StringTable.Decode (  1669680)), false);
			}

			XmlNode xml_node = xml_doc0.SelectSingleNode( StringTable.Decode (  1323536));
			if (xml_node == null ) {
				return false;
			}


			int int_ = 0;
			string str_ = "";

			// Texts are replaced as a whole, so entries absent from the new catalog do not
			// survive.
			StateHolder.Texts = new IndexedStrings();

			for (int j = 0; j < xml_node.ChildNodes.Count; j++) {
				XmlNode xml_node1 = xml_node.ChildNodes[j];
				int_ = Convert.ToInt32(xml_node1.Attributes[StringTable.Decode (  319607)].Value.ToString());
				str_ = xml_node1.InnerText;
				StateHolder.Texts[int_] = str_;
				if ( StateHolder.TextReplacement.Enabled) {
					StateHolder.Texts[int_] = StateHolder.Texts[int_].Replace( StringTable.Decode (  92486), StateHolder.TextReplacement.Value);
				}
			}

			// Expects an entry numbered 1 in the catalog.
			StateHolder.CatalogTitle = StateHolder.Texts[1];

			return true;
		}
	}
}
