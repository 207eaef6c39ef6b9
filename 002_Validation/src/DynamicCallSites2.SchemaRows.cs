/*
 * Scores how well the open Access database's schema matches expected values and reports that score
 * for a question. Each method takes the ADO connection of the current project from the shared
 * Access application object. It picks a query and set of column names by comparing
 * StateHolder.AccessVersion with decoded strings. It walks every returned row, counting matches,
 * closes the recordset and connection, and passes the count to ResultReporter.Report. The method
 * returns 1 when Report accepts and 0 otherwise.
 */
using System;

namespace Validation
{
	internal partial class DynamicCallSites2
	{
		/// <summary>
		/// Returns 0 without reporting anything when no Access application is attached, so callers
		/// cannot tell "not run" from "rejected".
		/// </summary>
		public static int ValidateDatabaseSchema(int questionId)
		{
			// count stays local; each call starts from zero, so repeated validations do not
			// accumulate.
			ADODB.Connection connection=null;ADODB.Recordset records=null;int count=0;int total=0;if(global::Validation.DynamicCallSites3.Application2!=null)
			{object affected=null;count=0;connection=((Microsoft.Office.Interop.Access._Application)global::Validation.DynamicCallSites3.Application2).CurrentProject.Connection;if(StateHolder.AccessVersion==StringTable.Decode(1986))
			{records=connection.Execute(StringTable.Decode(37028),out affected);while(!records.EOF){if(records.Fields[StringTable.Decode(37071)].Value.ToString().ToLower()==StringTable.Decode(37096))
			{count++;if(records.Fields[StringTable.Decode(37127)].Value.ToString()==StringTable.Decode(37158))
			{count++;}if(records.Fields[StringTable.Decode(37167)].Value.ToString()==StringTable.Decode(37178))
			{count++;}if(records.Fields[StringTable.Decode(37181)].Value.ToString()==StringTable.Decode(37204))
			{count++;}}
			// The three name checks are separate ifs rather than else-ifs, so every row is tested
			// against all three expected names.
			if(records.Fields[StringTable.Decode(37071)].Value.ToString().ToLower()==StringTable.Decode(37209))
			{count++;if(records.Fields[StringTable.Decode(37127)].Value.ToString()==StringTable.Decode(37246))
			{count++;}if(records.Fields[StringTable.Decode(37167)].Value.ToString()==StringTable.Decode(37178))
			{count++;}if(records.Fields[StringTable.Decode(37181)].Value.ToString()==StringTable.Decode(37255))
			{count++;}}
			if(records.Fields[StringTable.Decode(37071)].Value.ToString().ToLower()==StringTable.Decode(37260))
			{count++;if(records.Fields[StringTable.Decode(37127)].Value.ToString()==StringTable.Decode(37275))
			{count++;}if(records.Fields[StringTable.Decode(37167)].Value.ToString()==StringTable.Decode(37178))
			{count++;}if(records.Fields[StringTable.Decode(37181)].Value.ToString()==StringTable.Decode(37284))
			{count++;}}
			// MoveNext must stay inside the loop, or EOF never becomes true and the loop never
			// ends.
			;records.MoveNext();}
			}
			else if(StateHolder.AccessVersion==StringTable.Decode(36425))
			{records=connection.Execute(StringTable.Decode(37289),out affected);while(!records.EOF){if(records.Fields[StringTable.Decode(36729)].Value.ToString().ToLower()==StringTable.Decode(37096))
			{count++;if(records.Fields[StringTable.Decode(36748)].Value.ToString()==StringTable.Decode(37158))
			{count++;}if(records.Fields[StringTable.Decode(37330)].Value.ToString()==StringTable.Decode(37178))
			{count++;}if(records.Fields[StringTable.Decode(37347)].Value.ToString()==StringTable.Decode(37204))
			{count++;}}
			if(records.Fields[StringTable.Decode(36729)].Value.ToString().ToLower()==StringTable.Decode(37370))
			{count++;if(records.Fields[StringTable.Decode(36748)].Value.ToString()==StringTable.Decode(37246))
			{count++;}if(records.Fields[StringTable.Decode(37330)].Value.ToString()==StringTable.Decode(37178))
			{count++;}if(records.Fields[StringTable.Decode(37347)].Value.ToString()==StringTable.Decode(37255))
			{count++;}}
			if(records.Fields[StringTable.Decode(36729)].Value.ToString().ToLower()==StringTable.Decode(37389))
			{count++;if(records.Fields[StringTable.Decode(36748)].Value.ToString()==StringTable.Decode(37275))
			{count++;}if(records.Fields[StringTable.Decode(37330)].Value.ToString()==StringTable.Decode(37178))
			{count++;}if(records.Fields[StringTable.Decode(37347)].Value.ToString()==StringTable.Decode(37284))
			{count++;}}
			;records.MoveNext();}
			}
			else if(StateHolder.AccessVersion==StringTable.Decode(17179))
			{records=connection.Execute(StringTable.Decode(37289),out affected);while(!records.EOF){if(records.Fields[StringTable.Decode(36729)].Value.ToString().ToLower()==StringTable.Decode(37410))
			{count++;if(records.Fields[StringTable.Decode(36980)].Value.ToString()==StringTable.Decode(37453))
			{count++;}if(records.Fields[StringTable.Decode(37462)].Value.ToString()==StringTable.Decode(37178))
			{count++;}if(records.Fields[StringTable.Decode(37479)].Value.ToString()==StringTable.Decode(37204))
			{count++;}}
			if(records.Fields[StringTable.Decode(36729)].Value.ToString().ToLower()==StringTable.Decode(37500))
			{count++;if(records.Fields[StringTable.Decode(36980)].Value.ToString()==StringTable.Decode(37246))
			{count++;}if(records.Fields[StringTable.Decode(37462)].Value.ToString()==StringTable.Decode(37178))
			{count++;}if(records.Fields[StringTable.Decode(37479)].Value.ToString()==StringTable.Decode(37255))
			{count++;}}
			if(records.Fields[StringTable.Decode(36729)].Value.ToString().ToLower()==StringTable.Decode(37529))
			{count++;if(records.Fields[StringTable.Decode(36980)].Value.ToString()==StringTable.Decode(37586))
			{count++;}if(records.Fields[StringTable.Decode(37462)].Value.ToString()==StringTable.Decode(37178))
			{count++;}if(records.Fields[StringTable.Decode(37479)].Value.ToString()==StringTable.Decode(37284))
			{count++;}}
			;records.MoveNext();}
			}
			// records is null-checked because a version matching no branch executes no query. The
			// count is then 0 and is still reported. The string argument concatenates multiples of
			// total: for total 4 the parts 40,12,28,8,16,4,40,4 give "4012288164404".
			;if(records!=null){records.Close();}records=null;connection.Close();connection=null;total=count;if(ResultReporter.Report(questionId,total,((total+total+total+total+total+total+total+total+total+total).ToString()+(total+total+total).ToString()+(total+total+total+total+total+total+total).ToString()+(total+total).ToString()+(total+total+total+total).ToString()+total.ToString()+(total+total+total+total+total+total+total+total+total+total).ToString()+total.ToString()).ToString().Trim()))
			{return 1;}
			}
			// Scores a single expected row. Unlike the method above, the name comparison is
			// case-sensitive, because the value is not lower-cased.
			return 0;}public static int ValidateLegacySchema(int questionId)
		{
			// Any version other than the two named ones falls to the final else, so a query always
			// runs here.
			ADODB.Connection connection=null;ADODB.Recordset records=null;int count=0;int total=0;if(global::Validation.DynamicCallSites3.Application2!=null)
			{object affected=null;count=0;connection=((Microsoft.Office.Interop.Access._Application)global::Validation.DynamicCallSites3.Application2).CurrentProject.Connection;if(StateHolder.AccessVersion==StringTable.Decode(17179))
			{records=connection.Execute(StringTable.Decode(37595),out affected);while(!records.EOF){if(records.Fields[StringTable.Decode(36729)].Value.ToString()==StringTable.Decode(37710))
			{count++;if(records.Fields[StringTable.Decode(36980)].Value.ToString()==StringTable.Decode(37158))
			{count++;}if(records.Fields[StringTable.Decode(37462)].Value.ToString()==StringTable.Decode(37178))
			{count++;}if(records.Fields[StringTable.Decode(37479)].Value.ToString()==StringTable.Decode(37747))
			{count++;}}
			;records.MoveNext();}
			}
			else if(StateHolder.AccessVersion==StringTable.Decode(1986))
			{records=connection.Execute(StringTable.Decode(37752),out affected);while(!records.EOF){if(records.Fields[StringTable.Decode(37071)].Value.ToString()==StringTable.Decode(37710))
			{count++;if(records.Fields[StringTable.Decode(37127)].Value.ToString()==StringTable.Decode(37158))
			{count++;}if(records.Fields[StringTable.Decode(37167)].Value.ToString()==StringTable.Decode(37178))
			{count++;}if(records.Fields[StringTable.Decode(37181)].Value.ToString()==StringTable.Decode(37747))
			{count++;}}
			;records.MoveNext();}
			}
			else
			{records=connection.Execute(StringTable.Decode(37595),out affected);while(!records.EOF){if(records.Fields[StringTable.Decode(36729)].Value.ToString()==StringTable.Decode(37710))
			{count++;if(records.Fields[StringTable.Decode(36748)].Value.ToString()==StringTable.Decode(37158))
			{count++;}if(records.Fields[StringTable.Decode(37330)].Value.ToString()==StringTable.Decode(37178))
			{count++;}if(records.Fields[StringTable.Decode(37347)].Value.ToString()==StringTable.Decode(37747))
			{count++;}}
			;records.MoveNext();}
			}
			// records needs no null check because every branch assigns it. The string argument
			// uses multipliers 3,9,1,2,7,10,10,8: for total 4 it is "12364828404032".
			;records.Close();records=null;connection.Close();connection=null;total=count;if(ResultReporter.Report(questionId,total,((total+total+total).ToString()+(total+total+total+total+total+total+total+total+total).ToString()+total.ToString()+(total+total).ToString()+(total+total+total+total+total+total+total).ToString()+(total+total+total+total+total+total+total+total+total+total).ToString()+(total+total+total+total+total+total+total+total+total+total).ToString()+(total+total+total+total+total+total+total+total).ToString()).ToString().Trim()))
			{return 1;}
			}
			// Reached when no application is attached or when Report rejects the result.
			return 0;}}}
