/*
 * Statistic of type "closed_fast" that names a process. It is sent only once Process is set.
 */
namespace Domain.Statistics
{
    public sealed class ClosedStatistic : Statistic
    {
        public string Process { get; set; }

        public ClosedStatistic() : base("closed_fast")
        {
        }

        /// <summary>
        /// MemberwiseClone keeps the original Time and shares the ClientInformation instance.
        /// </summary>
        public ClosedStatistic Clone()
        {
            return (ClosedStatistic)this.MemberwiseClone();
        }

        public override bool ShouldBeSent => Process != null;

        public override string ToString()
        {
            return base.ToString() + ",Process:" + Process;
        }
    }
}
