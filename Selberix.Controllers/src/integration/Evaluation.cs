/*
 * Serves evaluation queries and creation against the "Jobmate.Evaluations" mapping using helpers
 * from ControllerProperty. C2BEval and BuyEvaluation each set a flag in the context and then
 * delegate to B2CEval or SaleEvaluation, so each pair shares one query path and differs only by
 * that flag.
 */
using System.Collections;
using System.Dynamic;
using Selberix.Controllers.Abstract;
using Ralvinex.View.Plugins;

namespace Selberix.Controllers.integration
{
    public class Evaluation : ControllerProperty
    {
        /// <summary>
        /// 企业评价
        /// </summary>
        [QueryData]
        public IDictionary B2CEval(IDictionary context)
        {
            CommonNew(context);

            // Runs the "Common" statement of Mapping once CommonNew has prepared the context.
            GetAttribute getAttribute = new GetAttribute { Key = Mapping, StatementID = "Common" };
            getAttribute.Beforehand(context);
            return context;
        }

        /// <summary>
        /// 个人评价
        /// </summary>
        [QueryData]
        public IDictionary C2BEval(IDictionary context)
        {
            // Add throws if "BuyEvaluate" already exists, whereas BuyEvaluation sets its flag
            // through the indexer.
            context.Add("BuyEvaluate", true);
            return B2CEval(context);
        }

        /// <summary>
        /// 新增评价
        /// </summary>
        public virtual object CommonNewAction(IDictionary context)
        {
            return CommonNewNotSessionAction(context);
        }

        /// <summary>
        /// 购买者评价
        /// </summary>
        [QueryData]
        public IDictionary BuyEvaluation(IDictionary context)
        {
            context["BuyEvaluation"] = true;
            return SaleEvaluation(context);
        }

        [QueryData]
        public IDictionary SaleEvaluation(IDictionary context)
        {
            CommonManageList(context);
            return context;
        }

        public override string Mapping
        {
            get { return "Jobmate.Evaluations"; }
        }
    }
}
