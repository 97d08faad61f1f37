using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Melrotra.Common;
using Melrotra.CustomDialog.StatusDialog;
using Melrotra.Sync.Progress;
using Ninject;

namespace Melrotra.Sync.Tests
{
    /// <summary>
    /// Drives SyncRunner as Program.Main does, on a SynchronizationContext that this thread pumps
    /// while the dialog is shown. Only the WPF parts are doubles: this is the dialog window (its
    /// modal loop pumps the context, it refuses to close until DialogCanClose) and the message box.
    /// </summary>
    public sealed class DialogRun : SynchronizationContext, IStatusDialogView, IMessageBoxProvider
    {
        private readonly BlockingCollection<Action> posted = new BlockingCollection<Action>();
        private readonly CountdownEvent workers = new CountdownEvent(1);
        private bool closed;

        public List<string> Phases { get; } = new List<string>();

        public List<int> Progress { get; } = new List<int>();

        public int Shown { get; private set; }

        public string Message { get; private set; }

        public Action OnShow { get; set; } = () => { };

        public object DataContext { get; set; }

        public SyncStatus Run(SyncType syncType)
        {
            return Run(() => TestKernel.Create(syncType));
        }

        public SyncStatus Run(Func<IKernel> createKernel)
        {
            var previous = Current;
            SetSynchronizationContext(this);
            try
            {
                var kernel = createKernel();
                kernel.Rebind<IStatusDialogView>().ToConstant(this);
                kernel.Rebind<IMessageBoxProvider>().ToConstant(this);
                kernel.Get<IProgressWrapper>();
                ((INotifyPropertyChanged)kernel.Get<IStatusDialogViewModel>()).PropertyChanged += (sender, e) =>
                {
                    var viewModel = (IStatusDialogViewModel)sender;
                    if (e.PropertyName == nameof(viewModel.PhaseText)) Phases.Add(viewModel.PhaseText);
                    if (e.PropertyName == nameof(viewModel.Progress)) Progress.Add(viewModel.Progress);
                };
                return kernel.Get<SyncRunner>().Run(kernel);
            }
            finally
            {
                // Without a dialog the worker's completion is never pumped; it is awaited here so
                // that no worker outlives its test.
                workers.Signal();
                workers.Wait(TimeSpan.FromSeconds(60));
                SetSynchronizationContext(previous);
            }
        }

        public override void Post(SendOrPostCallback callback, object state)
        {
            posted.Add(() => callback(state));
        }

        public override void OperationStarted()
        {
            workers.AddCount();
        }

        public override void OperationCompleted()
        {
            workers.Signal();
        }

        public bool? ShowDialog()
        {
            Shown++;
            OnShow();
            while (!closed)
            {
                if (!posted.TryTake(out var action, TimeSpan.FromSeconds(60)))
                {
                    throw new TimeoutException("The dialog was never closed.");
                }

                action();
            }

            return true;
        }

        public void Close()
        {
            closed = ((IStatusDialogViewModel)DataContext).DialogCanClose;
        }

        public void Show(string message, string caption)
        {
            Message = message;
        }
    }
}
