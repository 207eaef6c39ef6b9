namespace Validation
{
    public static partial class HandlerFiftyFive
    {
        /// <summary>
        /// Runs the check of an entry of AppType 55, a document of the scripted host graded by
        /// ChecksumValidator: id 11200, called with the entry id. It reads ScriptHost.Document2, the one held or
        /// else taken from the running host (ScriptHost.TakeRunning); an id with no check gives 0.
        /// </summary>
        public static int Run(int entryId)
        {
            ScriptHost.TakeRunning();
            switch (checked(entryId - 11200))
            {
                case 0:
                    return ChecksumValidator.ValidateChecksum(entryId);
            }
            return 0;
        }
    }
}
