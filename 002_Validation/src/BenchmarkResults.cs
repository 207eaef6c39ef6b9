namespace Validation
{
    /// <summary>
    /// What the payment service answers: one status per paid item, and a payment to confirm.
    /// </summary>
    public static class BenchmarkResults
    {
        public struct ResultItem
        {
            public int Uid;
            public int Status;
        }

        public struct PaymentInfo
        {
            public string Reference;
            public double Value;
        }

        public struct ProgressReport
        {
        }
    }
}
