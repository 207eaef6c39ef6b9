using Cad;
using Xunit;

namespace Validation.Tests
{
    // The CAD drawing checks, run through SessionProbe.Run (AppTypes 17 and 19) on a drawing put into
    // the CAD stand-in (stubs/Cad).
    public class SessionProbeTests
    {
        private static string D(int id)
        {
            return StringTable.Decode(id);
        }

        private static void StartEntry(int id)
        {
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = id } };
            StateHolder.ResultIndex = 0;
        }

        // The running CAD program (Keys.Input): strings StringTable 279759 and 117171 name, and its drawing
        // (StringTable 279143), whose model collection holds the given objects; Item(i) answers the i-th.
        private static CadObject Drawing(params object[] objects)
        {
            CadObject collection = new CadObject().Add(objects).Set(D(93794), objects.Length);
            collection.On(D(228717), args => collection.Items[(int)args[0]]);
            CadObject model = new CadObject().Set(D(279774), collection);
            return new CadObject().Set(D(279759), D(1)).Set(D(117171), D(2)).Set(D(279143), model);
        }

        // A text whose lower-case form (the member StringTable 192349 names) is the given text.
        private static CadObject Text(string lower)
        {
            return new CadObject().On(D(192349), args => lower);
        }

        private static CadObject Block(double endY)
        {
            double[] points = new double[15];
            points[0] = 500;
            points[1] = 380;
            points[12] = 220;
            points[13] = endY;
            return new CadObject().Set(D(279795), Text(D(284376).ToLower())).Set(D(283347), points).Set(D(284140), 6).Set(D(284167), 5);
        }

        // SequenceChecker.Validate13, id 9037.
        [Fact]
        public void Validate13_ScoresTheObjectWhosePointsMatch()
        {
            StartEntry(9037);
            StateHolder.Keys.Input = Drawing(Block(1310));
            Assert.Equal(1, SessionProbe.Run(9037));
            Assert.Equal(1, DynamicBinder.Entries[0].Score);
            Assert.Equal("25005005001150015001150015001111500", DynamicBinder.Entries[0].Result);

            // A point 10 off fails the check; the first coordinate is already in the code.
            StartEntry(9037);
            StateHolder.Keys.Input = Drawing(Block(1300));
            Assert.Equal(1, SessionProbe.Run(9037));
            Assert.Equal(0, DynamicBinder.Entries[0].Score);
            Assert.Equal("05005005000050005000050005000000500", DynamicBinder.Entries[0].Result);
        }

        // SessionProbe.Run keeps the CAD program held and takes the running one only when none is: here,
        // where Marshal.GetActiveObject reaches no stand-in, the program is handed in through Keys.Input,
        // and with none held and none running nothing is taken and the check gives 0 without reporting.
        [Fact]
        public void Run_KeepsTheHeldCadProgram()
        {
            CadObject program = Drawing(Block(1310));
            SessionProbe.ProgId = D(3);
            try
            {
                StartEntry(9037);
                StateHolder.Keys.Input = program;
                Assert.Equal(1, SessionProbe.Run(9037));
                Assert.Same(program, StateHolder.Keys.Input);
                Assert.Equal(1, DynamicBinder.Entries[0].Score);

                StartEntry(9037);
                StateHolder.Keys.Input = null;
                Assert.Equal(0, SessionProbe.Run(9037));
                Assert.Null(StateHolder.Keys.Input);
                Assert.False(DynamicBinder.Entries[0].IsCompleted);
            }
            finally
            {
                SessionProbe.ProgId = null;
            }
        }

        // With no CAD program held or running, each of the 67 checks gives 0 and reports nothing.
        [Fact]
        public void Run_GivesNothingForEachCheckWithoutACadProgram()
        {
            for (int id = 9000; id <= 9066; id++)
            {
                StartEntry(id);
                StateHolder.Keys.Input = null;
                Assert.Equal(0, SessionProbe.Run(id));
                Assert.False(DynamicBinder.Entries[0].IsCompleted);
            }
        }
    }
}
