namespace Validation
{
    internal partial class DynamicCallSites
    {
        // Readers of the Access session the database checks use.
        /// <summary>The name of the index's field at a position (DAO hands the fields out late-bound).</summary>
        internal static string GetIndexFieldName(Microsoft.Office.Interop.Access.Dao.Index index, int position)
        {
            return System.Convert.ToString(((dynamic)index.Fields)[position].Name);
        }

        /// <summary>The value of the property of that name in a property collection.</summary>
        internal static object GetPropertyValue(Microsoft.Office.Interop.Access.Dao.Properties properties, string name)
        {
            return properties[name].Value;
        }

        /// <summary>The form's filter text; empty when it has none.</summary>
        internal static string GetFormFilter(Microsoft.Office.Interop.Access.Form form)
        {
            return form.Filter ?? "";
        }

        /// <summary>Whether the form Access shows as active is open in form view.</summary>
        internal static bool CheckControl()
        {
            Microsoft.Office.Interop.Access.Form form = DynamicCallSites3.Application2.Screen.ActiveForm;
            return form != null && form.CurrentView == 1;
        }

        /// <summary>
        /// The number of records the statement returns on the database the connection string names,
        /// counted one by one; 0 when the database cannot be reached or the statement fails.
        /// </summary>
        internal static int CountRecords(string statement, string connectionString)
        {
            ADODB.Connection connection = new ADODB.Connection();
            try
            {
                connection.Open(connectionString);
                object affected;
                ADODB.Recordset records = connection.Execute(statement, out affected);
                int count = 0;
                while (!records.EOF)
                {
                    count++;
                    records.MoveNext();
                }
                records.Close();
                return count;
            }
            catch (System.Exception)
            {
                return 0;
            }
            finally
            {
                try { connection.Close(); } catch (System.Exception) { }
            }
        }
    }
}
