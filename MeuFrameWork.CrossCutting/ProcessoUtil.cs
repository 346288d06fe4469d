/*
 * Runs a callback over a list on background threads, in waves, and returns the results in input
 * order. Processar wraps each item in a ProcessarModel, and ProcessarThread then loops. In each
 * pass CriarThread starts up to _qtdeThread items that have not started, each tagged with a slot
 * from 0 to n-1, and AguardarThread polls every second until none is running. Each thread marks
 * its item finished and advances a shared counter that drives the progress bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace MeuFrameWork.CrossCutting {
    public class ProcessoUtil<TModel, TResult> {
        private OnProcessoUtil<TModel, TResult> _onExecutar;
        private IProgressBar _progressBar;
        private List<ProcessarModel<TModel, TResult>> _lista = new List<ProcessarModel<TModel, TResult>>();
        /// <summary>
        /// Holds one lock object per slot, indexed by Sequencia; Processar sizes it so every slot
        /// index fits.
        /// </summary>
        private object[] _lockThread;

        private DateTime _lastUpdate;

        private int _qtdeThread;
        private int _totalItem;
        private int _currItem;

        public ProcessoUtil()
        {
            _progressBar = BaseResolver.Resolve<IProgressBar>();
            // This default thread count comes from configuration; a qtdeThread passed to Processar
            // replaces it for later runs as well.
            _qtdeThread = SistemaTipo.QtdeThread.GetConfigInt();
        }

        public List<TResult> Processar(List<TModel> lista, OnProcessoUtil<TModel, TResult> onExecutar, int? qtdeThread = null)
        {
            this._onExecutar = onExecutar ?? throw new ArgumentNullException(nameof(onExecutar));
            this._qtdeThread = qtdeThread ?? _qtdeThread;
            this._lockThread = new object[this._qtdeThread];
            this._totalItem = lista.Count;

            CriarLista(lista);
            ProcessarThread();

            // _lista was built in input order, so result i belongs to input i; items whose
            // callback threw keep default(TResult).
            return _lista.ConvertAll(x => x.Result);
        }

        private void ProcessarThread()
        {
            _currItem = 0;
            ProgressBarStart();

            GerarLog("Working item... start...");
            while (IsPendente())
            {
                CriarThread();

                // Each wave finishes completely before the next starts, so one slow item holds
                // back its whole batch.
                AguardarThread();
            }

            ProgressBarClose();
            GerarLog("Working item... finish...");
        }

        private void CriarLista(List<TModel> lista)
        {
            _lista.Clear();
            foreach (var item in lista)
                _lista.Add(new ProcessarModel<TModel, TResult>(item));
        }

        private void CriarThread()
        {
            // Items are taken in list order: with 3 threads and 7 items the waves are 3, 3 and 1.
            var itens = _lista
                .Where(x => x.Tipo.IsNaoIniciado())
                .Take(_qtdeThread);

            int seq = 0;
            foreach (var item in itens)
            {
                item.Tipo = ProcessarTipo.Iniciado;
                item.Sequencia = seq++;

                new Thread(() => ExecutarThread(item)) {
                    IsBackground = true
                }.Start();
            }
        }

        private void ExecutarThread(ProcessarModel<TModel, TResult> item)
        {
            if (item.Tipo.IsFinalizado()) return;

            // Items that share a slot number run one at a time under that slot's lock.
            var lockModel = GetLockThread(item.Sequencia);
            lock (lockModel)
            {
                ExecutarThreadLock(item);
            }
        }

        private void ExecutarThreadLock(ProcessarModel<TModel, TResult> item)
        {
            GerarLog("Working item... " + item.Model.ToString());

            try
            {
                // The callback receives the slot number, not the item's index in the list.
                item.Result = _onExecutar(item.Model, item.Sequencia);
            }
            catch (Exception ex)
            {
                ("Erro processando thread... " + item.Model.ToString())
                    .Erro(ex: ex);
            }
            finally
            {
                // finally marks the item done even when the callback throws, so AguardarThread can
                // end the wave.
                item.Tipo = ProcessarTipo.Finalizado;
                Interlocked.Increment(ref _currItem);
                ProgressBarUpdate();
            }
        }

        private object GetLockThread(int sequencia)
        {
            var model = _lockThread[sequencia];

            if (model == null)
            {
                model = new object();
                _lockThread[sequencia] = model;
            }

            return model;
        }

        private void GerarLog(string message) {
            Console.WriteLine($"[{DateTime.Now}] {message}");
        }

        private void AguardarThread()
        {
            while (IsProcessando())
                Thread.Sleep(1000);
        }

        #region "ProgressBar"
        private void ProgressBarStart() {
            _progressBar?.Start(_totalItem);
        }

        private void ProgressBarUpdate() {
            // Skips the update when BetweenSeconds reports under one second since the last one and
            // items remain, so the final item always updates.
            if (DataHoraTipoExtensions.BetweenSeconds(DateTime.Now, _lastUpdate) < 1 & _currItem < _totalItem)
                return;

            _progressBar?.Update(_totalItem, _currItem);
            _lastUpdate = DateTime.Now;
        }

        private void ProgressBarClose() {
            _progressBar?.Stop();
        }
        #endregion

        #region "Validações Status"
        private bool IsPendente() => _lista.Any(x => x.Tipo.IsNaoIniciado());
        private bool IsProcessando() => _lista.Any(x => x.Tipo.IsIniciado());
        #endregion
    }
}
