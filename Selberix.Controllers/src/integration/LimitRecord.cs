/*
 * Exposes admin actions for limit records, keyed by Admin_LimitRecordID and tied to one fixed
 * mapping string. Each method body is a pass-through. It either returns the incoming context
 * dictionary, reads one entry from it, or forwards to the ControllerProperty base. The attributes
 * on each method carry the per-action settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Selberix.Controllers.Plugins;
using Selberix.Controllers.Plugins.Class;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Abstract;

namespace Selberix.Controllers.integration
{
    [Serializable]
    public class LimitRecord : ControllerProperty
    {
        /// <summary>
        /// Returns the same literal used as the mapping argument in the ClassPlugin and Insert
        /// attributes below. Renaming it here does not update those attributes, so they must be
        /// edited too.
        /// </summary>
        public override string Mapping { get { return "Jobmate.Admin_LimitRecords"; } }

        [UserCachePlugin(isGrundged = false, name = "Jobmate_OligopolyCT_UserCache")]
        protected override void clearCache(IDictionary context)
        {
            // Adds no logic beyond the attribute above it; the call simply goes to the base.
            base.clearCache(context);
        }

        [MyLogin]
        [MyRoleCheck]
        [ClassPlugin(groupais: new string[] { }, keys: new string[] { "Admin_LimitRecordID" }, mapping: "Jobmate.Admin_LimitRecords")]
        [Pagination]
        [QueryData]
        public virtual IDictionary ChooseShare(IDictionary context)
        {
            // Returns the received dictionary unchanged. Any data a caller finds in it was not put
            // there by this body.
            return context;
        }

        [UserLogger(table: "Admin_LimitRecord", _fields: "Admin_LimitRecordID,Admin_LimitRecordName,Admin_Amount,LimitUser,LimitRole,MonthUse,HourUse,Weekday,IsCostLine,IsClash,Admin_UsingRange,Admin_Sponsorship,Sponsorship_Sponsor_Num,Sponsorship_Benefits,Remarks,CreatePerson,CreateTime,ModifyPerson,ModifyTime", _action: "clearCache:modify")]        
        [MyRoleCheck]
        [BreakRomoteURL(formName: "creditgivelifeform", operation: "currency_give_life", model: "insert", mapping: "Jobmate.OligopolyCT_CurrencyGiveLifeCT", fields: "Invest_Currency:int,Give_LifeCT:int,Sys_Date:datetime", redirectToURL: "/Admin/IntegrationCurrency/CurrencyIndex")]
        [Data(parameters: "create_empID=:Sys_UserID,limit_recorID=:Admin_LimitRecordID")]
        [Insert(formName: "limitrecordform", mapping: "Jobmate.Admin_LimitRecords", operation: "creditsharerecord,creditsharegivelife,creditsharesupport",
            fields: "Admin_LimitRecordID:int:36bithash,Admin_LimitRecordName:string,Admin_Amount:int,Sponsorship_Sponsor_Num:int,MonthUse:string,HourUse:string:force,Weekday:string,create_empID=:Sys_UserID,IsCostLine:string:force,Admin_UsingRange:int,Admin_Sponsorship:string,Sponsorship_Benefits:string,Remarks:string:optional,ModifyPerson=:Sys_LoginID:session,ModifyTime=:Sys_Date:datetime",
            redirectToURL: "/Admin/IntegrationCurrency/LimitRecordIndex")]
        public virtual object ChooseShareAction(IDictionary context)
        {
            // Hands back whatever is stored under my_state in the context; this method never sets
            // that key itself.
            return context["my_state"];
        }

        public virtual new IDictionary ManageList(IDictionary context)
        {
            // Declared with new, so it hides the base member rather than overriding it. A call
            // through a ControllerProperty reference runs the base version, not this one.
            // NewAction, EditAction and DeleteAction are declared the same way.
            return base.ManageList(context);
        }

        [ClassPlugin(groupais: new string[] { }, keys: new string[] { "Admin_LimitRecordID" }, mapping: "Jobmate.Admin_LimitRecords")]
        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }

        [Filter]
        public virtual new object NewAction([Memory]IDictionary context)
        {
            return base.NewAction(context);
        }

        [ClassPlugin(groupais: new string[] { }, keys: new string[] { "Admin_LimitRecordID" }, mapping: "Jobmate.Admin_LimitRecords")]
        public virtual IDictionary Edit(IDictionary context)
        {
            return base.Edit(context);
        }

        [Filter]
        public virtual new object EditAction([Memory]IDictionary context)
        {
            return base.EditAction(context);
        }

        public virtual new object DeleteAction([Memory] IDictionary context)
        {
            return base.DeleteAction(context);
        }


    }
}
