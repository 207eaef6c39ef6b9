using System;
using Microsoft.Office.Interop.Access;
using Microsoft.Office.Interop.Access.Dao;
using Xunit;
using static Validation.Tests.AccessSetup;

namespace Validation.Tests
{
    // Form and report checks of the Access part through DynamicCallSites3.Run. Members the checks
    // reach late-bound by hidden names are put on the stand-in's objects under those names.
    public class AccessFormChecksTests
    {
        // CheckFormControlValues reads Forms[form].Controls[name].<value>.<text>() for seven controls.
        private static Application ControlValuesApplication(string fifthValue)
        {
            Application application = Start(3000, S(36425), new Database());
            Form form = new Form { Name = S(38319) };
            application.FormDesigns.Add(form);
            Controls controls = new Controls();
            int[] names = { 71182, 73280, 116094, 173601, 116109, 100143, 140206 };
            string[] values = { S(16461), S(16172), S(37978), S(38577), fifthValue, S(192754), S(38012) };
            for (int i = 0; i < names.Length; i++)
            {
                Control control = new TextBoxClass { Name = S(names[i]) };
                control.Set(S(195625), Late(S(182977), values[i]));
                controls.Add(control);
            }
            form.Set(S(182892), controls);
            application.Set(S(182909), application.Forms);
            return application;
        }

        [Fact]
        public void ControlValues_AllSevenAsExpected_Pass()
        {
            ControlValuesApplication(S(70787));

            Assert.Equal(1, DynamicCallSites3.Run(3000));
            Assert.Equal(1, Entry.Score);
            Assert.Equal("2719999111", Entry.Result);
        }

        [Fact]
        public void ControlValues_OneTwoPointControlWrong_Fails()
        {
            ControlValuesApplication(S(16461));

            Assert.Equal(1, DynamicCallSites3.Run(3000));
            Assert.Equal(0, Entry.Score);
            Assert.Equal("2107777000", Entry.Result);
        }

        // OpenAndCheckForm weighs the controls' names by decimal place and needs one bound text box.
        private static void NamedControlsForm(string boundSource)
        {
            Application application = Start(3048, S(36425), new Database());
            Form form = new Form { Name = S(38319) };
            Section detail = form.get_Section(0);
            for (int i = 0; i < 8; i++)
            {
                detail.Controls.Add(new LabelClass { Name = S(57663) });
            }
            detail.Controls.Add(new TextBoxClass { Name = S(26118), ControlSource = boundSource });
            detail.Controls.Add(new TextBoxClass { Name = S(26118) });
            for (int i = 0; i < 2; i++)
            {
                detail.Controls.Add(new LabelClass { Name = S(209150) });
            }
            for (int i = 0; i < 3; i++)
            {
                detail.Controls.Add(new LabelClass { Name = S(209157) });
            }
            application.FormDesigns.Add(form);
        }

        [Fact]
        public void NamedControls_WithTheBoundTextBox_Pass()
        {
            NamedControlsForm(" " + S(20656) + S(209113) + " ");

            Assert.Equal(1, DynamicCallSites3.Run(3048));
            Assert.Equal(13228, Entry.Score);
            Assert.Equal("39688", Entry.Result);
        }

        [Fact]
        public void NamedControls_TextBoxBoundElsewhere_Fails()
        {
            NamedControlsForm(S(209086));

            Assert.Equal(1, DynamicCallSites3.Run(3048));
            Assert.Equal(3228, Entry.Score);
            Assert.Equal("9684", Entry.Result);
        }

        // CheckBoundControlVisibility looks for a control bound to the version's field whose
        // visibility is the expected one, and reads the field's value from the form's table. A label,
        // which has no control source, makes the scan in form view fail, so the controls are read in
        // design view.
        private static void BoundControlForm(string visibility)
        {
            Database database = new Database();
            database.Results[S(151546) + S(38365) + S(151575) + S(122647) + S(101625)] = Column(S(71054), S(206738));
            Application application = Start(3043, S(1986), database);
            Form form = new Form { Name = S(38365) };
            Section detail = form.get_Section(0);
            TextBoxClass box = new TextBoxClass { Name = "y" };
            box.Properties.Add(new Property { Name = S(116290), Value = S(122647) });
            box.Properties.Add(new Property { Name = S(206785), Value = visibility });
            detail.Controls.Add(new LabelClass { Name = "x" });
            detail.Controls.Add(box);
            application.FormDesigns.Add(form);
        }

        [Fact]
        public void BoundControl_InDesignView_CountsOnlyWithTheExpectedVisibility()
        {
            BoundControlForm(S(22618));
            Assert.Equal(1, DynamicCallSites3.Run(3043));
            Assert.Equal(2, Entry.Score);

            BoundControlForm(S(1));
            Assert.Equal(1, DynamicCallSites3.Run(3043));
            Assert.Equal(0, Entry.Score);
            Assert.Equal("000000", Entry.Result);
        }

        // CheckReport finds, in section 6 of the version's report, the control showing the expected
        // text, then reads two of its settings.
        [Fact]
        public void ReportControl_FirstInTheSection_IsChecked()
        {
            Application application = Start(3044, S(1986), new Database());
            application.Name = "A";
            Report report = new Report { Name = S(92997) };
            Controls items = new Controls();
            items.Add((Control)new TextBoxClass { Name = "x" }
                .Set(S(116290), Late(S(182977), S(207765)))
                .Set(S(38041), Late(S(182977), S(38012)))
                .Set(S(47747), Late(S(182977), S(196541))));
            items.Set(S(93794), 1);
            report.get_Section(6).Set(S(182892), items);
            report.Set(S(20856), new Sections(report));
            application.ReportDesigns.Add(report);
            application.Set(S(183007), application.Reports);

            Assert.Equal(1, DynamicCallSites3.Run(3044));
            Assert.Equal(1, Entry.Score);
            Assert.Equal("3A11A", Entry.Result);
        }

        // RunReportCheck reads Reports[0].Section(5).<flag> and, as a second way to pass, a text
        // reached from Reports[0].Section(6).Controls(1).
        private static void ReportApplication(int flag, bool textMatches)
        {
            Application application = Start(3029, S(36425), new Database());
            application.Name = "A";
            Report report = new Report { Name = S(195704) };
            report.get_Section(5).Set(S(195775), flag);
            object text = Late(S(195800), (Func<string, bool>)(expected => textMatches && expected == S(195729)));
            object value = Late(S(182977), Late(S(192066), (Func<string, string, object>)((find, replacement) => Late(S(192349), text))));
            Controls items = new Controls();
            items.Add(new TextBoxClass { Name = "x" });
            items.Add((Control)new TextBoxClass { Name = "y" }.Set(S(195821), value));
            report.get_Section(6).Set(S(182892), items);
            report.Set(S(20856), new Sections(report));
            application.ReportDesigns.Add(report);
            application.Set(S(183007), application.Reports);
        }

        [Fact]
        public void Report_FlagSet_Passes()
        {
            ReportApplication(1, false);

            Assert.Equal(1, DynamicCallSites3.Run(3029));
            Assert.Equal(1, Entry.Score);
            Assert.Equal("5A111", Entry.Result);
        }

        [Fact]
        public void Report_TextMatches_PassesWithoutTheFlag()
        {
            ReportApplication(0, true);

            Assert.Equal(1, DynamicCallSites3.Run(3029));
            Assert.Equal(1, Entry.Score);
        }

        [Fact]
        public void Report_NeitherFlagNorText_Fails()
        {
            ReportApplication(0, false);

            Assert.Equal(1, DynamicCallSites3.Run(3029));
            Assert.Equal(0, Entry.Score);
            Assert.Equal("0A000", Entry.Result);
        }
    }
}
