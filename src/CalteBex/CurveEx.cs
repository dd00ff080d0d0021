namespace CalteBex
{
    public class CurveEx : CPointSet
    {
        private string m_strFunc = "";

        public CurveEx()
        {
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
