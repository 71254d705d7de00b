/*
 * Enumerations and string constant holders shared by the plugins; Filter uses FilterRunType and
 * TopLogLevel as property types. Attributes names the request data sources and States names the
 * new and edit initial form states.
 */
namespace Ralvinex.View.Plugins
{
    public enum ActionType
    {
        Insert,
        Update,
        Select,
        Delete,
        Pagination,
        Hit,
        VistorThisArticle
    }

    public enum ClassType
    {
        Tree,
        DapperProperties
    }

    public enum ControllerExecType
    {
        ACTION_EXEC
    }

    public enum FilterRunType
    {
        JumpAction
    }

    public enum LogModuleName
    {
        INTEGERATION_MANAGEMENT
    }

    public enum LogOperationObj
    {
        CLASS
    }

    public enum LogOperationType
    {
        ADD,
        UPDATE
    }

    public enum PaginGeneration
    {
        Auto
    }

    public enum QueryByKind
    {
        getList
    }

    public enum QueryType
    {
        QueryFilter
    }

    public enum TableJoinType
    {
        LeftJoin,
        InnerJoin
    }

    public enum TopLogLevel
    {
        EditView
    }

    /// <summary>
    /// 数据来源说明
    /// </summary>
    public static class Attributes
    {
        /// <summary>
        /// Each constant's value equals its name, so it compares as a plain string.
        /// </summary>
        public const string RequestData = "RequestData";
        public const string RequestForm = "RequestForm";
    }

    /// <summary>
    /// 表单状态
    /// </summary>
    public static class States
    {
        public const string NEW_INIT = "NEW_INIT";
        public const string EDIT_INIT = "EDIT_INIT";
    }
}
