/*
 * Names the scheduler that notifications are moved onto with ObserveOn.
 */
using System.Reactive.Concurrency;

namespace Library.Scheduling
{
    public interface ISchedulerChoice
    {
        IScheduler MainScheduler { get; }
    }
}
