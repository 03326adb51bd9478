using System.Collections;

namespace AlmeZo.GardeVan
{
    /// <summary>
    /// Leaf is derived from ProcessingHandler, which registers to the events of
    /// the ReportMgr (Component).
    /// 
    /// ProcessingHandler is just the abstract class of leaf only.
    /// 
    /// In the Composite Design Pattern, the Leaf and Composite should shared teh common interface.
    /// One pattern is that the abstract class is derived form the IProgressIndicator by casting a leaf to IProgressIndicator,
    /// so that a leaf can also participate the Composite process too.
    /// However, when the tree structure has just on node, which will reduce the performance.
    /// Another pattern is that the Composite can only cast to its interface(ProcessingHandler) and the Leaf can
    /// be casted to both of them.
    /// </summary>
    public abstract class ProcessingHandler
    {
        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="rptMgr"></param>
        public ProcessingHandler(ReportMgr rptMgr)
        {
            // Subscribing in the constructor ties the handler to this ReportMgr for the manager's
            // lifetime, and there is no unsubscribe.
            rptMgr.PreStart += new ReportMgr.PreStartEventHandler(OnPreGenerate);
            rptMgr.PostStart += new ReportMgr.PostStartEventHandler(OnPostGenerate);
            rptMgr.Fail += new ReportMgr.FailEventHandler(OnFail);
            rptMgr.PreItemStart += new ReportMgr.PreItemStartEventHandler(OnPreItemGenerate);
            rptMgr.PostItemStart += new ReportMgr.PostItemStartEventHandler(OnPostItemGenerate);
        }

        /// <summary>
        /// OnPreGenerate invokes before generating reports.
        /// </summary>
        /// <param name="sender">Indicating the caller.</param>
        /// <param name="args">ReportsConfig</param>
        protected virtual void OnPreGenerate(object sender, ReportMgr.ProcessingEventArgs args)
        {}

        /// <summary>
        /// OnPostGenerate invokes after genrating reports.
        /// </summary>
        /// <param name="sender">Indicating the caller.</param>
        /// <param name="args">ReportsConfig</param>
        protected virtual void OnPostGenerate(object sender, ReportMgr.ProcessingEventArgs args)
        {}

        /// <summary>
        /// OnFail invokes when the failure of the report generation occur.
        /// </summary>
        /// <param name="sender">Indicating the caller.</param>
        /// <param name="args">ReportsConfig</param>
        protected virtual void OnFail(object sender, ReportMgr.ProcessingEventArgs args)
        {}
        
        /// <summary>
        /// OnPreItemGenerate invokes before genrating a certain report.
        /// </summary>
        /// <param name="sender">Indicating the caller.</param>
        /// <param name="args">ReportConfig</param>
        protected virtual void OnPreItemGenerate(object sender, ReportMgr.ItemProcessingEventArgs args)
        {}

        /// <summary>
        /// OnPostItemGenerate invokes after genrating a certain report.
        /// </summary>
        /// <param name="sender">Indicating the caller.</param>
        /// <param name="args">ReportConfig</param>
        protected virtual void OnPostItemGenerate(object sender, ReportMgr.ItemProcessingEventArgs args)
        {}
    }

    /// <summary>
    /// ProcessingHandlerComposite is the composite of the leaf(ProcessingHandler), which at the same
    /// time register to the ProcessingHandler's event. In addition,it defines the interface of the leaf(IProgressIndicator).
    /// </summary>
    public class ProcessingHandlerComposite:ProcessingHandler, IProgressIndicator
    {
        /// <summary>
        /// Leaves are called in the order they were added, and the same leaf added twice is called
        /// twice.
        /// </summary>
        private ArrayList m_leaves = new ArrayList();

        /// <summary>
        /// Constructor and register ProcessingHandler's events.
        /// </summary>
        /// <param name="rptMgr"></param>
        public ProcessingHandlerComposite(ReportMgr rptMgr):base(rptMgr)
        {}

        protected override void OnPreGenerate(object sender, ReportMgr.ProcessingEventArgs args)
        {
            // The base call is empty now, but keeps any behaviour added to ProcessingHandler
            // later.
            base.OnPreGenerate(sender,args);
            ((IProgressIndicator)this).OnPreGenerate(sender,args.Configs);
        }

        protected override void OnPostGenerate(object sender, ReportMgr.ProcessingEventArgs args)
        {
            base.OnPostGenerate(sender,args);
            ((IProgressIndicator)this).OnPostGenerate(sender,args.Configs);
        }
        
        protected override void OnFail(object sender, ReportMgr.ProcessingEventArgs args)
        {
            base.OnFail(sender,args);
            ((IProgressIndicator)this).OnFail(sender,args.Configs);
        }
        
        protected override void OnPreItemGenerate(object sender, ReportMgr.ItemProcessingEventArgs args)
        {
            base.OnPreItemGenerate(sender,args);
            ((IProgressIndicator)this).OnPreItemGenerate(sender,args.Config);
        }
        
        protected override void OnPostItemGenerate(object sender, ReportMgr.ItemProcessingEventArgs args)
        {
            base.OnPostItemGenerate(sender,args);
            ((IProgressIndicator)this).OnPostItemGenerate(sender,args.Config);
        }


        #region IProgressIndicator members

        /// <summary>
        /// A leaf that throws stops the remaining leaves and sends the exception back to the
        /// ReportMgr raising the event.
        /// </summary>
        void IProgressIndicator.OnPreGenerate(object sender, ReportsConfig rptsCfg)
        {
            // Adding or removing a leaf from inside a callback changes the ArrayList during
            // foreach and throws InvalidOperationException.
            foreach (IProgressIndicator leaf in m_leaves)
                leaf.OnPreGenerate(sender,rptsCfg);
        }

        void IProgressIndicator.OnPostGenerate(object sender, ReportsConfig rptsCfg)
        {
            foreach (IProgressIndicator leaf in m_leaves)
                leaf.OnPostGenerate(sender,rptsCfg);
        }

        void IProgressIndicator.OnFail(object sender, ReportsConfig rptsCfg)
        {
            foreach (IProgressIndicator leaf in m_leaves)
                leaf.OnFail(sender,rptsCfg);
        }
        
        void IProgressIndicator.OnPreItemGenerate(object sender, ReportConfig rptCfg)
        {
            foreach (IProgressIndicator leaf in m_leaves)
                leaf.OnPreItemGenerate(sender,rptCfg);
        }

        void IProgressIndicator.OnPostItemGenerate(object sender, ReportConfig rptCfg)
        {
            foreach (IProgressIndicator leaf in m_leaves)
                leaf.OnPostItemGenerate(sender,rptCfg);
        }

        #endregion
        #region Composite Operation

        /// <summary>
        /// Add new progress indicator to the composite.
        /// </summary>
        /// <param name="leaf"></param>
        public void Add(IProgressIndicator leaf)
        {
            m_leaves.Add(leaf);
        }

        /// <summary>
        /// Remove current progress indicator from the composite.
        /// </summary>
        /// <param name="leaf"></param>
        public void Remove(IProgressIndicator leaf)
        {
            // Removes only the first match; a leaf that is not present is ignored.
            m_leaves.Remove(leaf);
        }
        #endregion
    }
}
