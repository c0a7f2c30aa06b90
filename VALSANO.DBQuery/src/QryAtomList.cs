using System;
using System.Collections;
using System.Collections.Generic;

namespace VALSANO.DBQuery
{
    /// <summary>
    /// 原子对象
    /// 1、条件判断类型：等于、不等于、大于、小于、大于或等于、小于或等于、包含、不包含、空、不为空、以...开头、不以...开头、以...结尾、不以...结尾
    /// 2、条件分类：数字型，文本型，日期和时间型
    /// </summary>
    public class QryAtom
    {
        /// <summary>
        /// 创建原子对象
        /// </summary>
        public QryAtom()
        { }

        public String Key;
        public int FieldID;
        /// <summary>
        /// 显示名称
        /// </summary>
        public String Field;
        /// <summary>
        /// Stays null until assigned, as do Key, Field and Relation.
        /// </summary>
        public String Value;
        public String Relation;
    }

    /// <summary>
    /// Keeps atoms in insertion order, and that order is the only order the list has.
    /// </summary>
    public class QryAtomList : CollectionBase
    {
        public QryAtom this[int index]
        {
            // Throws ArgumentOutOfRangeException when index is negative or not below Count.
            get { return ((QryAtom)List[index]); }
            set { List[index] = value; }
        }
        /// <summary>
        /// 添加元素
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int Add(QryAtom value)
        {
            // Returns the zero-based index of the new atom. Duplicates and null are accepted,
            // since nothing here checks them.
            return (List.Add(value));
        }
        /// <summary>
        /// 添加元素
        /// </summary>
        /// <param name="Key"></param>
        /// <param name="FieldDisplay"></param>
        /// <param name="Relation"></param>
        /// <param name="Value"></param>
        /// <param name="FieldID"></param>
        /// <param name="sKey"></param>
        /// <returns></returns>
        public int Add(String Key, String FieldDisplay, String Relation, String Value, int FieldID, String sKey)
        {
            // Builds a fresh atom each call, so later edits to one entry never affect another.
            QryAtom obj = new QryAtom();
            obj.Key = Key;
            obj.Field = FieldDisplay;
            obj.Relation = Relation;
            obj.Value = Value;
            obj.FieldID = FieldID;
            return (List.Add(obj));
        }
    }
}
