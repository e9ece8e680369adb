/*
 * Gives derived types a FireEvent helper that posts handlers to SyncObject's thread only when
 * InvokeRequired is true. Otherwise it calls them inline, so calls already on that thread run
 * synchronously.
 */
using System.ComponentModel;
using System;

namespace EVTEVO.IO
{
    public class MessageSwitchBase
    {
        private ISynchronizeInvoke syncObject;

        public ISynchronizeInvoke SyncObject
        {
            get { return syncObject; }
            set { syncObject = value; }
        }
        protected void FireEvent<ArgsType>(EventHandler<ArgsType> evt, ArgsType args) where ArgsType : EventArgs
        {
            if (evt != null)
            {
                if (syncObject != null && syncObject.InvokeRequired)
                {
                    syncObject.BeginInvoke(evt, new object[] { this, args });
                }
                else
                {
                    evt(this, args);
                }
            }
        }
        /// <summary>
        /// Same as the two-argument form, but handlers receive the given object as sender instead
        /// of this.
        /// </summary>
        protected void FireEvent<ArgsType>(EventHandler<ArgsType> evt, ArgsType args, object sender) where ArgsType : EventArgs
        {
            if (evt != null)
            {
                if (syncObject != null && syncObject.InvokeRequired)
                {
                    syncObject.BeginInvoke(evt, new object[] { sender, args });
                }
                else
                {
                    evt(sender, args);
                }
            }
        }
    }
}
