/*
 * Describes one table column as a mutable record: its ordinal, name, type text, length and flags
 * for primary key, nullability, identity, foreign key and clustered key. Every property is a plain
 * get/set over its backing field with no checks. Whoever fills it decides what each value holds,
 * and nothing ties the flags together, so a column can be marked both nullable and primary.
 */
using System;

namespace Ralvinex.DALService.Map
{
    /// <summary>
    /// 表字段对象
    /// </summary>
    public class Field
    {
        private int _id; //字段序号
        private string _name; //字段名
        private string _type; //字段类型
        private bool _isPrimary; //是否是主键
        /// <summary>
        /// Length as set by the caller; no unit or range is enforced here.
        /// </summary>
        private int _len; //字段长度
        private bool _isNullable; //是否可为空
        private bool _isIdentity; //是否为自动增长属性
        private bool _isForiegn; //是否为外键
        private bool _isClusterKey; //是否为聚簇索引主键
        #region 属性
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        public bool IsPrimary
        {
            get { return _isPrimary; }
            set { _isPrimary = value; }
        }
        public int Len
        {
            get { return _len; }
            set { _len = value; }
        }
        public bool IsNullable
        {
            get { return _isNullable; }
            set { _isNullable = value; }
        }
        public bool IsIdentity
        {
            get { return _isIdentity; }
            set { _isIdentity = value; }
        }
        public bool IsForiegn
        {
            get { return _isForiegn; }
            set { _isForiegn = value; }
        }
        public bool IsClusterKey
        {
            get { return _isClusterKey; }
            set { _isClusterKey = value; }
        }
        #endregion
    }
}
