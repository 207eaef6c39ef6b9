/*
 * Sends exam answers and results to a server and hands back its reply as XML text. Each public
 * method builds a new ELBERA.JSON_REQUEST, adds parameters whose names and fixed values come from
 * StringTable.Decode, and sends it through a new ExamWebClient to the same target. The reply's
 * InnerXml is returned, or an empty string when SendRequest yields null. The methods share no
 * state with each other, but several read StateHolder, so the profile, session, current exam and
 * user data must be set before those methods are called.
 */
using System;

namespace Validation {
	internal static partial class BillingService
	{
		/// <summary>
		/// The answers are sent as numbered parameter pairs: one pair per answer, holding its text
		/// and its Selected value converted with Convert.ToInt32. The values array is joined into
		/// one parameter, and isFinal picks which of two decoded strings is sent.
		/// </summary>
		public static string SubmitAnswers(
		BusyScope.AnswerItem[] answers,
		string[] values, bool isFinal)
		{
			ELBERA.JSON_REQUEST json_REQUEST=new ELBERA.JSON_REQUEST(StringTable.Decode(172457),
				StringTable.Decode(1323665));
			json_REQUEST.AddParameter(StringTable.Decode(369209),
				StringTable.Decode(2591));
			// Parameter suffixes are 1-based, so three answers give suffixes 1, 2 and 3. An empty
			// array adds no numbered pairs, and a null array throws on Length.
			for (int key_id=0; key_id < answers.Length; key_id++ ) {
				json_REQUEST.AddParameter(StringTable.Decode(1354036) + (key_id + 1).ToString(),
					answers[key_id].Text);
				json_REQUEST.AddParameter(StringTable.Decode(1354059) + (key_id + 1).ToString(),
					System.Convert.ToInt32(answers[key_id].Selected));
			}
			json_REQUEST.AddParameter(StringTable.Decode(1353653),
				string.Join(StringTable.Decode(202138), values));
			json_REQUEST.AddParameter(StringTable.Decode(310134), 
				isFinal?StringTable.Decode(16461):StringTable.Decode(16172));
			ExamWebClient client=new ExamWebClient();
			System.Xml.XmlDocument response = client.SendRequest(StringTable.Decode(1153123),
				json_REQUEST, true, StateHolder.Texts[245]);
			// A null response is turned into an empty string, so callers never receive null from
			// this method.
			if (response != null)
				return response.InnerXml;
			else return "";
		}
		/// <summary>
		/// Same request shape as SubmitSimpleAnswers, plus one extra boolean parameter at the end.
		/// </summary>
		public static string SubmitAnswersWithFlag(string code, string[] values)
		{
			ELBERA.JSON_REQUEST json_REQUEST=new ELBERA.JSON_REQUEST(StringTable.Decode(172457),
				StringTable.Decode(1323665));
			json_REQUEST.AddParameter(StringTable.Decode(369209),
				StringTable.Decode(172457));
			json_REQUEST.AddParameter( StringTable.Decode(1323665), code);
			json_REQUEST.AddParameter(StringTable.Decode(1353653), string.Join(StringTable.Decode(202138), values));
			// The value is ForceEnabled || Enabled, so ForceEnabled overrides a false Enabled
			// setting.
			json_REQUEST.AddParameter( StringTable.Decode(1354100), RequestOptions.Settings.ForceEnabled?true:RequestOptions.Settings.Enabled);
			
			ExamWebClient client=new ExamWebClient();
			System.Xml.XmlDocument response = client.SendRequest(StringTable.Decode(1153123),
				json_REQUEST, true, StateHolder.Texts[244]);
			if (response != null)
				return response.InnerXml;
			else return "";
		}
		/// <summary>
		/// This method and SubmitDraftAnswers differ only in the decoded action value and the
		/// StateHolder.Texts entry passed to SendRequest.
		/// </summary>
		public static string SubmitSimpleAnswers(string code, string[] values)
		{
			ELBERA.JSON_REQUEST json_REQUEST=new ELBERA.JSON_REQUEST(StringTable.Decode(172457),
				StringTable.Decode(1323665));
			json_REQUEST.AddParameter(StringTable.Decode(369209),
				StringTable.Decode(1354139));
			json_REQUEST.AddParameter(StringTable.Decode(1323665), code);
			json_REQUEST.AddParameter(StringTable.Decode(1353653), string.Join(StringTable.Decode(202138), values));
			
			ExamWebClient client=new ExamWebClient();
			System.Xml.XmlDocument response = client.SendRequest(StringTable.Decode(1153123),
				json_REQUEST, true, StateHolder.Texts[244]);
			if (response != null)
				return response.InnerXml;
			else return "";
		}
		public static string SubmitDraftAnswers(string code, string[] values)
		{
			ELBERA.JSON_REQUEST json_REQUEST=new ELBERA.JSON_REQUEST(StringTable.Decode(172457),
				StringTable.Decode(1323665));
			json_REQUEST.AddParameter(StringTable.Decode(369209),
				StringTable.Decode(1354146));
			json_REQUEST.AddParameter(StringTable.Decode(1323665), code);
			json_REQUEST.AddParameter(StringTable.Decode(1353653), string.Join(StringTable.Decode(202138), values));
			
			ExamWebClient client=new ExamWebClient();
			System.Xml.XmlDocument response = client.SendRequest(StringTable.Decode(1153123),
				json_REQUEST, true, StateHolder.Texts[243]);
			if (response != null)
				return response.InnerXml;
			else return "";
		}
		/// <summary>
		/// The same decoded string serves both as the action value and as the key that carries
		/// item.
		/// </summary>
		public static string SubmitSelectedItem(string item)
		{
			ELBERA.JSON_REQUEST json_REQUEST = new ELBERA.JSON_REQUEST(StringTable.Decode(172457),
				StringTable.Decode(1323665));
			json_REQUEST.AddParameter(StringTable.Decode(369209),
				StringTable.Decode(315952));
			json_REQUEST.AddParameter(StringTable.Decode(315952), item);
			ExamWebClient client = new ExamWebClient();
			System.Xml.XmlDocument response = client.SendRequest(StringTable.Decode(1153123),
				json_REQUEST, true, StateHolder.Texts[173]);
			if (response != null)
				return response.InnerXml;
			else return "";
		}
		/// <summary>
		/// Serializes each question as one record and sends all records together with the session
		/// id, under a different request type than the answer methods use.
		/// </summary>
		public static string SubmitResults(BusyScope.ResultsQuestion[] questions)
		{
			ELBERA.JSON_REQUEST json_REQUEST=new ELBERA.JSON_REQUEST(StringTable.Decode(313353),
				StringTable.Decode(1354159));
			// Profile parameters are added only when an index is selected, so a negative index
			// sends none. An index at or beyond the end of Profiles throws.
			if (StateHolder.SelectedProfileIndex >= 0)
			{
				json_REQUEST.AddParameter(StringTable.Decode(1348584), 
					StateHolder.Profiles[StateHolder.SelectedProfileIndex].ProfileId);
				json_REQUEST.AddParameter(StringTable.Decode(1348597), 
					StateHolder.Profiles[StateHolder.SelectedProfileIndex].ProfileKey);
		   }

			string records = "";
			string record = "";
			// Each record holds five fields, each followed by the field separator, and then a flag
			// string. Records are joined by a second separator that is added only before the
			// second and later records. For example, two questions give record1, separator,
			// record2.
			for (int index = 0; index < questions.Length; index++ )
			{
				record = "";
				record += questions[index].id.ToString() + StringTable.Decode(202138);
				record += questions[index].result.ToString() + StringTable.Decode(202138);
				record += questions[index].time.ToString() + StringTable.Decode(202138);
				record += questions[index].bathmoi.ToString() + StringTable.Decode(202138);
				record += questions[index].user_bathmoi.ToString() + StringTable.Decode(202138);
				// The edumode flag is sent as one of two decoded strings rather than as a bool.
				if (questions[index].edumode) record += StringTable.Decode(115860); else record += StringTable.Decode(16172);
				
				if (records.Length > 0) records += StringTable.Decode(1354186);
				records += record;
			};
			json_REQUEST.AddParameter(StringTable.Decode(1323743), records);
			json_REQUEST.AddParameter(StringTable.Decode(1344859), StateHolder.SessionId);
			ExamWebClient client=new ExamWebClient();
			System.Xml.XmlDocument response = client.SendRequest(StringTable.Decode(1153123),
				json_REQUEST, true, StateHolder.Texts[240]);
			if (response != null)
				return response.InnerXml;
			else return "";
		}
		/// <summary>
		/// Same records as SubmitResults, plus the current exam id and a percentage score built
		/// from the summed points. StateHolder.CurrentExam must be non-null.
		/// </summary>
		public static string SubmitResultsWithScore(BusyScope.ResultsQuestion[] questions)
		{
			ELBERA.JSON_REQUEST json_REQUEST=new ELBERA.JSON_REQUEST(StringTable.Decode(313353),
				StringTable.Decode(1354191));
			if (StateHolder.SelectedProfileIndex >= 0)
			{
				json_REQUEST.AddParameter(StringTable.Decode(1348584), 
					StateHolder.Profiles[StateHolder.SelectedProfileIndex].ProfileId);
				json_REQUEST.AddParameter(StringTable.Decode(1348597), 
					StateHolder.Profiles[StateHolder.SelectedProfileIndex].ProfileKey);
		   }

			string records = "";
			string record = "";
			int userPoints = 0;
			int totalPoints = 0;
			for (int index = 0; index < questions.Length; index++ )
			{
				record = "";
				record += questions[index].id.ToString() + StringTable.Decode(202138);
				record += questions[index].result.ToString() + StringTable.Decode(202138);
				record += questions[index].time.ToString() + StringTable.Decode(202138);
				record += questions[index].bathmoi.ToString() + StringTable.Decode(202138);
				record += questions[index].user_bathmoi.ToString() + StringTable.Decode(202138);
				if (questions[index].edumode) record += StringTable.Decode(115860); else record += StringTable.Decode(16172);
				
				// The running sums use unchecked int addition, so very large point totals would
				// wrap around.
				userPoints += questions[index].user_bathmoi;
				totalPoints += questions[index].bathmoi;
				if (records.Length > 0) records += StringTable.Decode(1354186);
				records += record;
			};
			// The default string is kept when totalPoints is 0, so the division below never runs
			// with a zero divisor.
			string scorePercent = StringTable.Decode(16172);
			if (totalPoints > 0) {
				// The 100.0 forces floating-point division. For example, 7 user points out of 8
				// gives 87.5, whereas integer math would give 87. The result is formatted with the
				// decoded format string and then passed through one decoded substring replacement.
				scorePercent = string.Format(StringTable.Decode(1354212), 
					(userPoints * 100.0 / totalPoints));
				scorePercent = scorePercent.Replace(StringTable.Decode(33192), StringTable.Decode(1005));
			}
			json_REQUEST.AddParameter(StringTable.Decode(1323743), records);
			json_REQUEST.AddParameter(StringTable.Decode(1354229), StateHolder.CurrentExam.ExamId);
			json_REQUEST.AddParameter(StringTable.Decode(1354236), scorePercent);
			json_REQUEST.AddParameter(StringTable.Decode(1344859), StateHolder.SessionId);
			ExamWebClient client=new ExamWebClient();
			System.Xml.XmlDocument response = client.SendRequest(StringTable.Decode(1153123),
				json_REQUEST, true, StateHolder.Texts[240]);
			if (response != null)
				return response.InnerXml;
			else return "";
		}
		/// <summary>
		/// Builds the same records and score as SubmitResultsWithScore, but sends the score under
		/// another key. It also adds the user's names, access version, elapsed time, selected
		/// modules, exam code, session, lesson and course ids from StateHolder. CurrentUser must be
		/// set.
		/// </summary>
		public static string SubmitDetailedResults(BusyScope.ResultsQuestion[] questions)
		{
			ELBERA.JSON_REQUEST json_REQUEST=new ELBERA.JSON_REQUEST(StringTable.Decode(313353),
				StringTable.Decode(1354251));
			if (StateHolder.SelectedProfileIndex >= 0)
			{
				json_REQUEST.AddParameter(StringTable.Decode(1348584), 
					StateHolder.Profiles[StateHolder.SelectedProfileIndex].ProfileId);
				json_REQUEST.AddParameter(StringTable.Decode(1348597), 
					StateHolder.Profiles[StateHolder.SelectedProfileIndex].ProfileKey);
		   }

			string records = "";
			string record = "";
			int userPoints = 0;
			int totalPoints = 0;
			for (int index = 0; index < questions.Length; index++ )
			{
				record = "";
				record += questions[index].id.ToString()+ StringTable.Decode(202138);
				record += questions[index].result.ToString()+ StringTable.Decode(202138);
				record += questions[index].time.ToString()+ StringTable.Decode(202138);
				record += questions[index].bathmoi.ToString()+ StringTable.Decode(202138);
				record += questions[index].user_bathmoi.ToString()+ StringTable.Decode(202138);
				if (questions[index].edumode) record += StringTable.Decode(115860); else record += StringTable.Decode(16172);
				
				userPoints += questions[index].user_bathmoi;
				totalPoints += questions[index].bathmoi;
				if (records.Length > 0)
					records += StringTable.Decode(1354186);
				records += record;
			};
			string scorePercent = StringTable.Decode(16172);
			if (totalPoints > 0) {
				scorePercent = string.Format(StringTable.Decode(1354212), 
					userPoints * 100.0 / totalPoints);
				scorePercent = scorePercent.Replace(StringTable.Decode(33192), StringTable.Decode(1005));
			}
			json_REQUEST.AddParameter(StringTable.Decode(1323743), records);
			json_REQUEST.AddParameter(StringTable.Decode(1323767),scorePercent);

			json_REQUEST.AddParameter(StringTable.Decode(1180047), StateHolder.CurrentUser.UserName);
			json_REQUEST.AddParameter(StringTable.Decode(1354278), StateHolder.CurrentUser.FullName);
			json_REQUEST.AddParameter(StringTable.Decode(1354295), StateHolder.AccessVersion);
			json_REQUEST.AddParameter(StringTable.Decode(1354318), StateHolder.ElapsedTime);
			// Module names are joined with the same separator used between record fields.
			json_REQUEST.AddParameter(StringTable.Decode(1354357), string.Join(StringTable.Decode(202138), StateHolder.SelectedModules));
			json_REQUEST.AddParameter(StringTable.Decode(1354366), StateHolder.ExamCode);
			json_REQUEST.AddParameter(StringTable.Decode(1344859), StateHolder.SessionId);
			json_REQUEST.AddParameter(StringTable.Decode(1354383), StateHolder.LessonId);
			json_REQUEST.AddParameter(StringTable.Decode(1354408), StateHolder.CourseId);
			
			ExamWebClient client=new ExamWebClient();
			System.Xml.XmlDocument response = client.SendRequest(StringTable.Decode(1153123),
				json_REQUEST, true, StateHolder.Texts[240]);
			// As in the other methods, a failed or empty send gives an empty string instead of
			// null.
			if (response != null)
				return response.InnerXml;
			else return "";
		}
	};
}
