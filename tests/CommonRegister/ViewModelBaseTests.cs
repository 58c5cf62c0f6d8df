using System;
using System.Threading;
using System.Threading.Tasks;
using CommonRegister.Enums;
using CommonRegister.Models;
using CommonRegister.ViewModels;
using Xunit;

namespace Tests.CommonRegister
{
    /// <summary>
    /// The view models' one-step-at-a-time rule, which the logon and account screens rest on.
    /// </summary>
    public class ViewModelBaseTests
    {
        private sealed class StepViewModel : ViewModelBase<ViewDataBase>
        {
            internal void Run(Func<int> step)
            {
                RunSingleStepMethod(EnumCommonRegisterOperateType.LogOn, step);
            }
        }

        [Fact]
        public void ASecondStepAskedForBeforeTheFirstStartsIsTurnedAway()
        {
            var viewModel = new StepViewModel();
            var schedulers = new ConcurrentExclusiveSchedulerPair();
            int runs = 0;
            Func<int> step = () =>
            {
                Interlocked.Increment(ref runs);
                return 0;
            };

            // The steps' tasks are queued on the exclusive scheduler, so neither starts before
            // both calls are made.
            Task.Factory.StartNew(() =>
            {
                viewModel.Run(step);
                viewModel.Run(step);
            }, CancellationToken.None, TaskCreationOptions.None, schedulers.ExclusiveScheduler).Wait();
            schedulers.Complete();

            Assert.True(schedulers.Completion.Wait(5000));
            Assert.Equal(1, runs);
            Assert.False(viewModel.Model.IsRunning);
        }
    }
}
