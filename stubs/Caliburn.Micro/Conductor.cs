// Part of the stand-in for Caliburn.Micro's WPF part. The tools' view-models were written against
// Caliburn's older synchronous members; this conductor joins them to the async members of the
// served Caliburn.Micro.Core. It sits in the namespace EVTEVO so that the tools' Conductor<T>
// names it before Caliburn.Micro's.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace EVTEVO
{
    public class Conductor<T> : Caliburn.Micro.Conductor<T> where T : class
    {
        public void ActivateItem(T item) => ActivateItemAsync(item, CancellationToken.None).Wait();

        public void DeactivateItem(T item, bool close) => DeactivateItemAsync(item, close, CancellationToken.None).Wait();

        public void TryClose() => TryCloseAsync(null);

        protected virtual void OnActivate()
        {
        }

        protected virtual void OnDeactivate(bool close)
        {
        }

        public virtual void CanClose(Action<bool> callback) => base.CanCloseAsync(CancellationToken.None).ContinueWith(t => callback(t.Result), TaskContinuationOptions.ExecuteSynchronously);

        protected override async Task OnActivateAsync(CancellationToken cancellationToken)
        {
            await base.OnActivateAsync(cancellationToken);
            OnActivate();
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            await base.OnDeactivateAsync(close, cancellationToken);
            OnDeactivate(close);
        }

        public override Task<bool> CanCloseAsync(CancellationToken cancellationToken = default)
        {
            var result = new TaskCompletionSource<bool>();
            CanClose(result.SetResult);
            return result.Task;
        }
    }
}
