namespace Utility
{
	/// <summary>A combo box item: a number shown as a text.</summary>
	public class IntString
	{
		public int m_iValue;
		public string m_sValue;

		public IntString(int value, string text)
		{
			m_iValue = value;
			m_sValue = text;
		}

		public override string ToString()
		{
			return m_sValue;
		}
	}

	/// <summary>A combo box item: a number with an object, shown as the object.</summary>
	public class IntObject
	{
		public int m_iValue;
		public object m_object;

		public IntObject(int value, object obj)
		{
			m_iValue = value;
			m_object = obj;
		}

		public override string ToString()
		{
			return m_object.ToString();
		}
	}

	/// <summary>A combo box item: a number and an object, shown as a text.</summary>
	public class IntStringObject : IntString
	{
		public object m_object;

		public IntStringObject(int value, string text, object obj) : base(value, text)
		{
			m_object = obj;
		}
	}

	/// <summary>A combo box item: a text with an object, shown as the text.</summary>
	public class StringObject
	{
		public string m_sValue;
		public object m_object;

		public StringObject(string value, object obj)
		{
			m_sValue = value;
			m_object = obj;
		}

		public override string ToString()
		{
			return m_sValue;
		}
	}

	/// <summary>A pair of strings.</summary>
	public class TwoStrings
	{
		public string m_str1;
		public string m_str2;

		public TwoStrings(string str1, string str2)
		{
			m_str1 = str1;
			m_str2 = str2;
		}
	}
}
