namespace Validation
{
    using System;
    using System.Xml;
    using System.Windows;

    public static partial class MaintenanceRunner
    {
        /// <summary>
        /// Reads the test setup XML, copies the optional options into testgeneralInfo and
        /// StateHolder, matches the subscription to a user product, then builds the sections and
        /// questions. Every handled failure closes the wait window, shows Texts[757] and returns
        /// false. A bad number or date in a present node is not caught here and throws out of the
        /// method.
        /// </summary>
        public static bool LoadQuiz()
        {
            string testSetup = BillingService.GetTestSetup();
            // The wait window is closed as soon as the fetch returns. Each error branch calls
            // CloseWaitWindow(true) again before showing its message.
            CloseWaitWindow(true);
            XmlDocument xmlDoc = new XmlDocument();
            // Any parse failure of the returned text, including an empty string, ends in the same
            // error message.
            try
            {
                xmlDoc.LoadXml(testSetup);
            }
            catch
            {
                CloseWaitWindow(true);
                MessageBox.Show(StateHolder.Texts[757], StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            XmlNode xmlNode = xmlDoc.SelectSingleNode(StringTable.Decode(1323536));

            // A missing root node, or one with no children, is treated as an invalid setup.
            if (xmlNode == null || xmlNode.ChildNodes.Count == 0)
            {
                CloseWaitWindow(true);
                MessageBox.Show(StateHolder.Texts[757], StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            BusyScope.QuizSession testgeneralInfo = new BusyScope.QuizSession();
            testgeneralInfo.Message = string.Empty;
            testgeneralInfo.Repeated = false;

            // Es deleted es opcional
            testgeneralInfo.Deleted = 0;
            if (xmlNode.SelectSingleNode(StringTable.Decode(1355344)) != null)
            {
                testgeneralInfo.Deleted = int.Parse(xmlNode.SelectSingleNode(StringTable.Decode(1355344)).InnerText);
            }

            StateHolder.Deleted = testgeneralInfo.Deleted;

            // Es validado es un campo opcional 0 = false, 1 = true
            testgeneralInfo.Validated = false;
            if (xmlNode.SelectSingleNode(StringTable.Decode(1355363)) != null)
            {
                testgeneralInfo.Validated = IsNonZero(int.Parse(xmlNode.SelectSingleNode(StringTable.Decode(1355363)).InnerText));
            }

            // Es printable es un campo opcional 0 = false, 1 = true
            testgeneralInfo.Printable = true;
            if (xmlNode.SelectSingleNode(StringTable.Decode(1355405)) != null)
            {
                testgeneralInfo.Printable = IsNonZero(int.Parse(xmlNode.SelectSingleNode(StringTable.Decode(1355405)).InnerText));
            }

            // The printable flag defaults to true, unlike the other optional flags, which default
            // to false.
            RequestOptions.QuizOptions.Printable = testgeneralInfo.Printable;

            testgeneralInfo.ShowTotalQuestions = false;
            if (xmlNode.SelectSingleNode(StringTable.Decode(1355426)) != null)
            {
                testgeneralInfo.ShowTotalQuestions = IsNonZero(int.Parse(xmlNode.SelectSingleNode(StringTable.Decode(1355426)).InnerText));
            }

            RequestOptions.QuizOptions.ShowTotalQuestions = testgeneralInfo.ShowTotalQuestions;

            testgeneralInfo.Module = StateHolder.CurrentModule;
            if (xmlNode.SelectSingleNode(StringTable.Decode(1355321)) != null)
            {
                testgeneralInfo.Module = xmlNode.SelectSingleNode(StringTable.Decode(1355321)).InnerText;
                StateHolder.CurrentModule = testgeneralInfo.Module;
            }

            // Version falls back to CurrentModule, which may already have been replaced by the
            // module node above. Keep these two blocks in this order.
            testgeneralInfo.Version = StateHolder.CurrentModule;
            if (xmlNode.SelectSingleNode(StringTable.Decode(311689)) != null)
            {
                testgeneralInfo.Version = xmlNode.SelectSingleNode(StringTable.Decode(311689)).InnerText;
                StateHolder.AccessVersion = testgeneralInfo.Version;
            }

            // Es randommode es opcional  0 = normal, 1 = aleatorio
            testgeneralInfo.RandomMode = 0;
            if (xmlNode.SelectSingleNode(StringTable.Decode(1355279)) != null)
            {
                testgeneralInfo.RandomMode = int.Parse(xmlNode.SelectSingleNode(StringTable.Decode(1355279)).InnerText);
            }

            // ResultIndex receives the random mode, with 0 for normal and 1 for random.
            StateHolder.ResultIndex = testgeneralInfo.RandomMode;

            // Es firsQuestion es opcional y representa el numero de la primera pregunta para las pruebas del Alumno
            testgeneralInfo.FirstQuestion = 0;
            if (xmlNode.SelectSingleNode(StringTable.Decode(1686540)) != null)
            {
                // The XML number is 1-based and is stored 0-based. For example, 1 becomes 0 and 5
                // becomes 4. When the node is absent the value stays 0.
                testgeneralInfo.FirstQuestion = int.Parse(xmlNode.SelectSingleNode(StringTable.Decode(1686540)).InnerText) - 1;
            }

            StateHolder.FirstQuestion = testgeneralInfo.FirstQuestion;

            // Es permitedTime es opcional y representa el tiempo en minutos permitido. 0 = ilimitado
            testgeneralInfo.PermittedTime = 0;
            if (xmlNode.SelectSingleNode(StringTable.Decode(1354408)) != null)
            {
                // The time is in minutes, and 0 means no limit.
                testgeneralInfo.PermittedTime = int.Parse(xmlNode.SelectSingleNode(StringTable.Decode(1354408)).InnerText);
            }

            StateHolder.PermittedTime = testgeneralInfo.PermittedTime;

            // Es permitedAttempts es opcional y representa los intentos permitidos al usuario para realizar una prueba. 0 = ilimitado
            testgeneralInfo.PermittedAttempts = 0;
            if (xmlNode.SelectSingleNode(StringTable.Decode(1355298)) != null)
            {
                // 0 attempts means no limit.
                testgeneralInfo.PermittedAttempts = int.Parse(xmlNode.SelectSingleNode(StringTable.Decode(1355298)).InnerText);
            }

            StateHolder.PermittedAttempts = testgeneralInfo.PermittedAttempts;

            // Es haveWrong es opcional y representa si el usuario podra seleccionar las preguntas a responder correcta o incorrectamente. 0 = false, 1 = true
            testgeneralInfo.WrongMode = false;
            if (xmlNode.SelectSingleNode(StringTable.Decode(1686557)) != null)
            {
                testgeneralInfo.WrongMode = IsNonZero(int.Parse(xmlNode.SelectSingleNode(StringTable.Decode(1686557)).InnerText));
            }

            // Es randomSequence es opcional y representa si el ordenamiento de las preguntas debe ser aleatorio. 0 = false, 1 = true
            testgeneralInfo.RandomSequence = false;
            if (xmlNode.SelectSingleNode(StringTable.Decode(1355515)) != null)
            {
                testgeneralInfo.RandomSequence = IsNonZero(int.Parse(xmlNode.SelectSingleNode(StringTable.Decode(1355515)).InnerText));
            }

            testgeneralInfo.WrongMode = false;
            if (xmlNode.SelectSingleNode(StringTable.Decode(1686557)) != null)
            {
                testgeneralInfo.WrongMode = IsNonZero(int.Parse(xmlNode.SelectSingleNode(StringTable.Decode(1686557)).InnerText));
            }

            // Es currenttakingtestattempt es opcional y es la diferencia entre el numero de intentos permitidos por el sistema y el numero de intentos realizados por el usuario
            testgeneralInfo.CurrentAttempt = 0;
            if (xmlNode.SelectSingleNode(StringTable.Decode(1355789)) != null)
            {
                testgeneralInfo.CurrentAttempt = int.Parse(xmlNode.SelectSingleNode(StringTable.Decode(1355789)).InnerText);
            }

            // Es testlistid es opcional y representa el id de la lista de donde provienen las preguntas 0 = todas las listas, -1 = de otro test
            testgeneralInfo.TestListId = 0;
            if (xmlNode.SelectSingleNode(StringTable.Decode(1359736)) != null)
            {
                // 0 means questions from all lists, and -1 means questions from another test.
                testgeneralInfo.TestListId = int.Parse(xmlNode.SelectSingleNode(StringTable.Decode(1359736)).InnerText);
            }

            // Es creation time. Is an optional field
            testgeneralInfo.CreationTime = DateTime.Now;
            if (xmlNode.SelectSingleNode(StringTable.Decode(1686580)) != null)
            {
                // DateTime.Parse uses the current culture, so the same text can parse differently
                // on other machines. Without the node, the creation time is the moment of loading.
                testgeneralInfo.CreationTime = DateTime.Parse(xmlNode.SelectSingleNode(StringTable.Decode(1686580)).InnerText);
            }

            // Es testname. Is an optional field
            testgeneralInfo.TestName = string.Empty;
            if (xmlNode.SelectSingleNode(StringTable.Decode(1354366)) != null)
            {
                testgeneralInfo.TestName = xmlNode.SelectSingleNode(StringTable.Decode(1354366)).InnerText;
            }

            // Es creator. Is an optional field
            testgeneralInfo.Creator = string.Empty;
            if (xmlNode.SelectSingleNode(StringTable.Decode(1354357)) != null)
            {
                testgeneralInfo.Creator = xmlNode.SelectSingleNode(StringTable.Decode(1354357)).InnerText;
            }

            RequestOptions.QuizOptions.TestType = Difficulty.QuizLevel.DYNAMIC;
            if (xmlNode.SelectSingleNode(StringTable.Decode(1355386)) != null)
            {
                // The cast accepts any integer, including values that match no QuizLevel member.
                RequestOptions.QuizOptions.TestType = (Difficulty.QuizLevel)int.Parse(xmlNode.SelectSingleNode(StringTable.Decode(1355386)).InnerText);
            }

            RequestOptions.QuizOptions.Modified = false;

            // Es id es opcional y representa el numero de la prueba (Para los reportes)
            testgeneralInfo.TestId = -1;
            // -1 marks the id as absent. The check further down rejects any negative report id.
            if (xmlNode.SelectSingleNode(StringTable.Decode(1348775)) != null)
            {
                testgeneralInfo.TestId = int.Parse(xmlNode.SelectSingleNode(StringTable.Decode(1348775)).InnerText);
            }

            StateHolder.TestId = testgeneralInfo.TestId;
            // Es idWeek es opcional y representa el numero de la semana (Para los reportes)
            testgeneralInfo.WeekId = -1;
            if (xmlNode.SelectSingleNode(StringTable.Decode(1348792)) != null)
            {
                testgeneralInfo.WeekId = int.Parse(xmlNode.SelectSingleNode(StringTable.Decode(1348792)).InnerText);
            }

            StateHolder.WeekId = testgeneralInfo.WeekId;
            // Es idMetric es opcional y representa el numero de la metrica (Para los reportes)
            testgeneralInfo.MetricId = -1;
            if (xmlNode.SelectSingleNode(StringTable.Decode(1348815)) != null)
            {
                testgeneralInfo.MetricId = int.Parse(xmlNode.SelectSingleNode(StringTable.Decode(1348815)).InnerText);
            }

            StateHolder.MetricId = testgeneralInfo.MetricId;
            // es roleColumn es opcional y representa el id del role de la columna 2 en la matriz (Para los reportes)
            testgeneralInfo.RoleColumn = -1;
            if (xmlNode.SelectSingleNode(StringTable.Decode(1348836)) != null)
            {
                testgeneralInfo.RoleColumn = int.Parse(xmlNode.SelectSingleNode(StringTable.Decode(1348836)).InnerText);
            }

            StateHolder.RoleColumn = testgeneralInfo.RoleColumn;
            // es idsubscription es opcional y representa el id de la subscripcion
            testgeneralInfo.SubscriptionId = 0;
            if (xmlNode.SelectSingleNode(StringTable.Decode(1153179)) != null)
            {
                testgeneralInfo.SubscriptionId = int.Parse(xmlNode.SelectSingleNode(StringTable.Decode(1153179)).InnerText);
            }

            StateHolder.SubscriptionId = testgeneralInfo.SubscriptionId;

            //// Identify all the products by the user description
            if (StateHolder.CurrentUser == null || StateHolder.CurrentUser.UserProducts.Count == 0)
            {
                bool loaded = LoadUserSubscriptions();
            }

            // Only the first product whose subscription matches is used, and its user list is
            // loaded before it becomes CurrentProduct.
            foreach (StateHolder.PRODUCT oProduct in StateHolder.CurrentUser.UserProducts)
            {
                if (oProduct.SubscriptionID == StateHolder.SubscriptionId)
                {
                    oProduct.UserList = BillingService.LoadUserList(oProduct);
                    StateHolder.CurrentProduct = oProduct;
                    break;
                }
            }

            //// If user product is still null there is not an active matrix for that particular product and module
            if (StateHolder.TestId > 0 || StateHolder.WeekId > 0 || StateHolder.MetricId > 0 || StateHolder.RoleColumn > 0 || StateHolder.SubscriptionId > 0 || StateHolder.CurrentProduct == null)
            {
                int result = BillingService.SubmitPayment(StateHolder.TestId, StateHolder.WeekId, StateHolder.MetricId, StateHolder.RoleColumn, StateHolder.AccessVersion);
                foreach (StateHolder.PRODUCT oProduct in StateHolder.CurrentUser.UserProducts)
                {
                    if (oProduct.SubscriptionID == StateHolder.SubscriptionId)
                    {
                        oProduct.UserList = BillingService.LoadUserList(oProduct);
                        StateHolder.CurrentProduct = oProduct;
                        break;
                    }
                }
            }

            //// Make sure this control topic and subscription are not -1
            if (StateHolder.TestId < 0 || StateHolder.WeekId < 0 || StateHolder.MetricId < 0 || StateHolder.RoleColumn < 0 || StateHolder.SubscriptionId <= 0)
            {
                CloseWaitWindow(true);
                MessageBox.Show(StateHolder.Texts[757], StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            // WrongMode takes priority over RandomSequence. When neither is set, TestType
            // keeps whatever value it had before this call.
            if (testgeneralInfo.WrongMode)
            {
                StateHolder.TestType = Difficulty.TEST_TYPES.WRONG;
            }
            else if (testgeneralInfo.RandomSequence)
            {
                StateHolder.TestType = Difficulty.TEST_TYPES.RANDOM;
            }

            XmlNode sectionsNode = xmlNode.SelectSingleNode(StringTable.Decode(311655));
            if (sectionsNode == null)
            {
                CloseWaitWindow(true);
                MessageBox.Show(StateHolder.Texts[757], StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            int totalQuestions = 0;
            // Sections are filled field by field on each element without being constructed. The
            // array length is the number of child nodes under the questions node.
            testgeneralInfo.Sections = new BusyScope.AnswerItem[sectionsNode.ChildNodes.Count];
            for (int idx = 0; idx < sectionsNode.ChildNodes.Count; idx++)
            {
                testgeneralInfo.Sections[idx].Id = int.Parse(sectionsNode.ChildNodes[idx].SelectSingleNode(StringTable.Decode(1686599)).InnerText);
                testgeneralInfo.Sections[idx].Repeated = IsNonZero(int.Parse(sectionsNode.ChildNodes[idx].SelectSingleNode(StringTable.Decode(1356880)).InnerText));
                testgeneralInfo.Sections[idx].Version = sectionsNode.ChildNodes[idx].SelectSingleNode(StringTable.Decode(1686612)).InnerText;

                // Get the total of questions by Section
                XmlNode sectionQuestions = sectionsNode.ChildNodes[idx].SelectSingleNode(StringTable.Decode(1323665));
                // Every section must have the question-list node, or this throws. The loop only
                // sums counts. For example, sections with 3 and 4 questions give 7.
                totalQuestions += sectionQuestions.ChildNodes.Count;
            }

            // Both arrays are sized from the summed count. The second pass then indexes them by
            // each question's own position, not by a running counter.
            testgeneralInfo.Questions = new DynamicBinder.Answer[totalQuestions];
            testgeneralInfo.QuestionOrder = new BusyScope.SavedItem[totalQuestions];

            // Si no existe en el sistema usuarios para todoslos días asigno el número mágico 99 que significa todos los días
            // this is neccesary because user does not have a list of section
            if (testgeneralInfo.Sections.Length == 1 && testgeneralInfo.Sections[0].Id == 0)
            {
                testgeneralInfo.Sections[0].Id = 99;
            }

            for (int idx = 0; idx < sectionsNode.ChildNodes.Count; idx++)
            {
                XmlNode questions = sectionsNode.ChildNodes[idx].SelectSingleNode(StringTable.Decode(1323665));
                for (int x = 0; x < questions.ChildNodes.Count; x++)
                {
                    // totalQuestions is reused here as the question's position read from the XML
                    // and becomes the array index. Positions must run from 0 to the total count
                    // minus 1. A value outside that range throws IndexOutOfRangeException. A
                    // repeated position overwrites the earlier question and leaves another slot
                    // null or default.
                    totalQuestions = int.Parse(questions.ChildNodes[x].SelectSingleNode(StringTable.Decode(1686629)).InnerText);
                    testgeneralInfo.Questions[totalQuestions] = new DynamicBinder.Answer();

                    testgeneralInfo.Questions[totalQuestions].Id = int.Parse(questions.ChildNodes[x].SelectSingleNode(StringTable.Decode(1342208)).InnerText);
                    testgeneralInfo.Questions[totalQuestions].Kind = int.Parse(questions.ChildNodes[x].SelectSingleNode(StringTable.Decode(1360413)).InnerText);
                    testgeneralInfo.Questions[totalQuestions].Level = int.Parse(questions.ChildNodes[x].SelectSingleNode(StringTable.Decode(1360451)).InnerText);
                    testgeneralInfo.Questions[totalQuestions].Score = int.Parse(questions.ChildNodes[x].SelectSingleNode(StringTable.Decode(307900)).InnerText);
                    testgeneralInfo.Questions[totalQuestions].Weight = int.Parse(questions.ChildNodes[x].SelectSingleNode(StringTable.Decode(1360426)).InnerText);
                    testgeneralInfo.Questions[totalQuestions].IsRequired = IsNonZero(int.Parse(questions.ChildNodes[x].SelectSingleNode(StringTable.Decode(307958)).InnerText));
                    testgeneralInfo.Questions[totalQuestions].ShuffleOptions = IsNonZero(int.Parse(questions.ChildNodes[x].SelectSingleNode(StringTable.Decode(1686636)).InnerText));
                    testgeneralInfo.Questions[totalQuestions].AllowSkip = IsNonZero(int.Parse(questions.ChildNodes[x].SelectSingleNode(StringTable.Decode(1686651)).InnerText));
                    testgeneralInfo.Questions[totalQuestions].MarkedForReview = IsNonZero(int.Parse(questions.ChildNodes[x].SelectSingleNode(StringTable.Decode(1686672)).InnerText));
                    // Position is the same index used to store the question, so the order rebuilt
                    // later maps back to these slots.
                    testgeneralInfo.Questions[totalQuestions].Position = totalQuestions;
                    testgeneralInfo.Questions[totalQuestions].SectionId = testgeneralInfo.Sections[idx].Id;
                    testgeneralInfo.Questions[totalQuestions].Version = testgeneralInfo.Sections[idx].Version;
                    testgeneralInfo.Questions[totalQuestions].Repeated = testgeneralInfo.Sections[idx].Repeated;

                    // Se llena la estructura temporal para ser ordenada de acuerdo a la configuración del test.
                    // Se hace esto en caso de que el ordenamiento para las preguntas sea random
                    testgeneralInfo.QuestionOrder[totalQuestions].QuestionId = testgeneralInfo.Questions[totalQuestions].Id; // Numero de la pregunta
                    // Each ordering entry copies the repeated flag and version from its section so
                    // that it can be sorted apart from the question array.
                    testgeneralInfo.QuestionOrder[totalQuestions].Repeated = testgeneralInfo.Sections[idx].Repeated; // FALSE = ordenamiento para pregutas no repetidas. si necesita injectarse la pregunta en blanco. TRUE = ordenamiento de preguntas repetidas
                    testgeneralInfo.QuestionOrder[totalQuestions].Version = testgeneralInfo.Sections[idx].Version;
                    testgeneralInfo.QuestionOrder[totalQuestions].ParentId = testgeneralInfo.Sections[idx].Id;
                    // A new test: the question has no saved files yet.
                    testgeneralInfo.QuestionOrder[totalQuestions].Files = new BusyScope.SavedFile[0];
                }
            }

            // The parsed sections are published before the days are loaded. The all-days branch
            // replaces them with a single section 99.
            StateHolder.CurrentSections = testgeneralInfo.Sections;
            // Leemos la configuración para saber cuales días corresponden al control matrix, columns y subscription
            bool daysLoaded = LoadMatrixDays(StateHolder.TestId, StateHolder.WeekId, StateHolder.MetricId, StateHolder.RoleColumn, false, false);

            if (!daysLoaded)
            {
                CloseWaitWindow(true);
                MessageBox.Show(StateHolder.Texts[757], StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            // Si no hay días en blanco es decir solo existe un numero magico 99 significa que el test es todos los días.
            if (testgeneralInfo.Sections[0].Id == 99)
            {
                StateHolder.QuestionList = string.Empty;
                for (int n = 0; n < testgeneralInfo.QuestionOrder.Length; n++)
                {
                    StateHolder.QuestionList += testgeneralInfo.QuestionOrder[n].QuestionId.ToString() + StringTable.Decode(33192);
                }

                // This is only empty when there are no questions, because every id appends at
                // least its digits and a separator.
                if (StateHolder.QuestionList.Length == 0)
                {
                    CloseWaitWindow(true);
                    MessageBox.Show(StateHolder.Texts[757], StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }

                // Drops the trailing separator added after the last id. For example, ids 5 and 7
                // give "5" + sep + "7" + sep, which becomes "5" + sep + "7".
                StateHolder.QuestionList = StateHolder.QuestionList.Substring(0, StateHolder.QuestionList.Length - 1);

                // Generamos el arreglo de numeros magicos
                int[] array_days_per_week = new int[0];
                ExamRunner.SplitToInts(StateHolder.QuestionList, ref array_days_per_week);

                if (array_days_per_week.Length == 0)
                {
                    CloseWaitWindow(true);
                    MessageBox.Show(StateHolder.Texts[757], StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }

                // Generamos la estructura del test todos los días
                StateHolder.CurrentSections = new BusyScope.AnswerItem[1];
                // The single all-days section takes the access version instead of any version from
                // the XML.
                StateHolder.CurrentSections[0].Id = 99;
                StateHolder.CurrentSections[0].Repeated = false;
                StateHolder.CurrentSections[0].Version = StateHolder.AccessVersion;

                // Verificamos que el usuario no viene del listado de test que iba cumpliendo dias
                // Extraemos las informaciones iniciales necesarias
                StateHolder.FromPendingList = false;
                // The pending-list and new-test flags are set before Cleanup.Run in both branches.
                StateHolder.IsNewTest = true;
                Cleanup.Run();

                ////// Llenamos el array de información del test.
                bool filled = FillAllDaysTest(ref testgeneralInfo.Questions, array_days_per_week, StateHolder.TestId, StateHolder.WeekId, StateHolder.MetricId, StateHolder.RoleColumn, StateHolder.AccessVersion);
                // For a random test the list is cleared only after FillAllDaysTest has used the
                // ids built from it.
                if (StateHolder.TestType == Difficulty.TEST_TYPES.RANDOM)
                {
                    StateHolder.QuestionList = string.Empty;
                }

                return filled;
            }

            // Verificamos que el Test es random o wrongmode para customisar el test
            if (!ApplyTestMode(StateHolder.CurrentSections, ref testgeneralInfo.QuestionOrder, StateHolder.TestType == Difficulty.TEST_TYPES.WRONG || StateHolder.TestType == Difficulty.TEST_TYPES.MYLIST))
            {
                CloseWaitWindow(true);
                MessageBox.Show(StateHolder.Texts[757], StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            // Verificamos que el usuario no viene del listado de test que iba cumpliendo dias 
            // Extraemos las informaciones iniciales necesarias
            StateHolder.FromPendingList = false;
            StateHolder.IsNewTest = true;
            // This is the same order as the all-days branch: the flags are set first, then
            // Cleanup.Run, then the session is filled.
            Cleanup.Run();

            // //// Llenamos el array de información del test.
            if (!PrepareTestSession(testgeneralInfo.Sections, ref testgeneralInfo.QuestionOrder, ref testgeneralInfo.Questions, StateHolder.TestId, StateHolder.WeekId, StateHolder.MetricId, StateHolder.RoleColumn, StateHolder.AccessVersion))
            {
                CloseWaitWindow(true);
                MessageBox.Show(StateHolder.Texts[757], StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            return true;
        }
    }
}
