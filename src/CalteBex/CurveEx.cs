/*
 * A CPointSet that also stores a function string, serialized under "Function" after the base data
 * and restored in the same order. The string starts empty.
 */
using System;
using System.Runtime.Serialization;

namespace CalteBex
{
    [Serializable]
    public class CurveEx : CPointSet, ISerializable
    {
        private string m_strFunc = "";

        public CurveEx()
        {
        }

        protected CurveEx(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_strFunc = info.GetString("Function");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Function", m_strFunc);
        }

        public string Function
        {
            get
            {
                return this.m_strFunc;
            }
            set
            {
                this.m_strFunc = value;
            }
        }
    }
}
