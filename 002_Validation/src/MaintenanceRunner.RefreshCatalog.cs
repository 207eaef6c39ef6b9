/*
 * Loads a text catalog for one directory, either from a local cache file or from a server
 * download, and rebuilds the shared StateHolder.Texts table from the children of one catalog node.
 * Registry values keyed by the directory name keep the last check date and a stored md5 of length
 * 32. The cache is read without downloading only when that date is today, the md5 is stored and
 * the cache file exists. Returns false when an expected node is missing.
 */
using System;
using System.IO;
using System.Xml;

namespace Validation {
     public static partial class MaintenanceRunner {
        public static bool RefreshCatalog (string dirName , bool forceDownload = false) {

			if ( StateHolder.Texts == null ) {
				StateHolder.Texts = new IndexedStrings();
			}

			string cachePath = StateHolder.LocalRootPath +StringTable.Decode (  1674140)+ dirName + StringTable.Decode (  311946);

			string cachedMd5 = "";

			string lastCheck = RegistryHelper.ReadValue (StringTable.Decode (  253436) + StateHolder.RegistrySubKey , StringTable.Decode (  1674140)+ dirName + StringTable.Decode (  1674151));

			// あるバージョンまで[update_date]の更新日付の比較をしていたはずだが、
			// しかし、[update_date]の日付比較での更新の対処が止められている可能性がある。
			// ここでは、[update_date]を[今日 - 2日]で初期化

			DateTime checkDate = DateTime.Today.Subtract(new TimeSpan(2,0,0,0,0));

			string[] dateParts = lastCheck.Split(new string[] { StringTable.Decode (  133017)}, StringSplitOptions.None);

			// An upper bound of 2 means exactly three parts; any other count leaves checkDate two
			// days back, so the local-only path is skipped.
			if (dateParts.GetUpperBound(0) == 2) {
				checkDate = new DateTime(int.Parse(dateParts[0]), int.Parse(dateParts[1]), int.Parse(dateParts[2]), 0,0,0);
			}

			string storedMd5 = RegistryHelper.ReadValue (StringTable.Decode (  253436) + StateHolder.RegistrySubKey, StringTable.Decode (  1674140)+ dirName + StringTable.Decode (  1674162));

			// cachedMd5 stays empty unless both the stored md5 and the cache file are present, and
			// it is sent to DownloadXml as is.
			if (storedMd5.Length == 32) {
				if (File.Exists(cachePath)) {
					cachedMd5 = storedMd5;
				}
			}

			XmlDocument catalogDocument = new XmlDocument();
			// With no resolver, loading does not fetch external entities or DTDs.
			catalogDocument.XmlResolver = null;

			StateHolder.CurrentDirName = dirName;

			bool use_local = false;

			if (!forceDownload) {

				if (checkDate == DateTime.Today) {
					if (cachedMd5 != "" ) {
						catalogDocument.Load(cachePath);
						use_local = true;
					}
				}
			}

			if (!use_local) {

				string txt = BillingService.DownloadXml (dirName, cachedMd5);

				// テキストが空の場合（更新されていない場合）は、サーバ側からXMLファイルが取得できなかったか、ローカルXMLファイルの[md5]が合致していない。
				if (txt != "") {
					catalogDocument.LoadXml(txt);
					XmlNode md5Node = catalogDocument.SelectSingleNode(StringTable.Decode (  1674171));
					if ( md5Node == null) {
						return false;
					}
					string serverMd5 = md5Node.InnerText;

					// サーバXMLの[md5]がローカルXMLの[md5]と合致していない場合、XMLの読み込み段階で問題あり、[md5]再設定が必要
					if (serverMd5 != cachedMd5) {
						RegistryHelper.WriteValue (StringTable.Decode (  253436) + StateHolder.RegistrySubKey, StringTable.Decode (  1674140)+ dirName + StringTable.Decode (  1674162), serverMd5, false);
						StreamWriter writer = new StreamWriter(StateHolder.LocalRootPath + StringTable.Decode (  1674140)+ dirName + StringTable.Decode (  311946));
						writer.WriteLine(txt);
						writer.Close();
					} else {
						catalogDocument.Load(cachePath);
					}

				 }else {
					catalogDocument.Load(cachePath);
				 }

				// The check date is written after every download attempt, so a later call on the
				// same day can read the cache.
				RegistryHelper.WriteValue (StringTable.Decode (  253436) + StateHolder.RegistrySubKey, StringTable.Decode (  1674140)+ dirName + StringTable.Decode (  1674151),  DateTime.Now.ToString(StringTable.Decode (  1669680)), false);
			}

			XmlNode textsNode = catalogDocument.SelectSingleNode( StringTable.Decode (  1323536));
			if (textsNode == null ) {
				return false;
			}


			int textId = 0;
			string text = "";

			// A fresh table drops entries left from a previously loaded directory.
			StateHolder.Texts = new IndexedStrings();

			for (int j = 0; j < textsNode.ChildNodes.Count; j++) {
				XmlNode textNode = textsNode.ChildNodes[j];
				// Each child needs this attribute with an integer value, or the conversion throws.
				textId = Convert.ToInt32(textNode.Attributes[StringTable.Decode (  319607)].Value.ToString());
				text = textNode.InnerText;
				StateHolder.Texts[textId] = text;
				if ( StateHolder.TextReplacement.Enabled) {
					StateHolder.Texts[textId] = StateHolder.Texts[textId].Replace( StringTable.Decode (  92486), StateHolder.TextReplacement.Value);
				}
			}

			// The entry with id 1 becomes the catalog title.
			StateHolder.CatalogTitle = StateHolder.Texts[1];

			return true;
		}
	}
}
