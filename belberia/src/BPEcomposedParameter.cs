using System;
using System.Collections;
using System.Collections.Generic;

namespace belberia
{
    public class BPEfield
    {
        private string text;
        private string sep;
        private int pos;
        private int len;
        private string val;

        public BPEfield(string te, string sp,int po,int le)
        {
            this.text = te;
            this.sep = sp;
            this.pos = po;
            this.len = le;
            
        }//end BPEfield::constructor

        public BPEfield()
        {
        }//end BPEfield::constructor

        public string GetText()
        {
            return this.text;
        }//end BPEfield::GetText

        public string GetSep()
        {
            return this.sep;
        }//end BPEfield::GetSep

        public int GetPos()
        {
            return this.pos;
        }//end BPEfield::GetPos

        public int GetLen()
        {
            return this.len;
        }//end BPEfield::GetLen

        public void SetVal(string str)
        {
            this.val = str;
        }//end BPEfield::SetVal

        public string GetVal()
        {
            return this.val;
        }//end BPEfield::GetVal
    }//end class

//------------------------------------

public class BPEcomposedParameter
{
    private string composedParName;
    public string separator;

    // the parts' values by index, and their join (MergeFromAllIndexedStrings)
    public string[] arrIndexedStrPar;
    public string compoundPar;
    // each part's library of values and the index of the one selected (no library: the part's
    // own value counts)
    public List<ArrayList> listValues;
    public List<int> listCompParValues;

    private BPEfield[] arrField;

    private bool used;//Used in util or is it program that is extending the device

		public BPEcomposedParameter()
		{
			arrField = new BPEfield[0];
		}//end CompostedParameter:constructor

		public BPEcomposedParameter(string cpna, string sep)
		{
			composedParName = cpna;
			separator = sep;
			arrField = new BPEfield[0];
		}//end CompostedParameter:constructor

		public int GetNumFields()
		{
            return arrField.Length;
		}//end BPEcomposedParameter:GetNumFields
        
		public void SetComposedParameter(string name)
		{
			composedParName = name;
		}//end BPEcomposedParameter:SetComposedParameter

        public void SetSeparator(string sep)
        {
            separator = sep;
        }//end BPEcomposedParameter:SetSeparator
        
        public string GetSeparator()
        {
            return separator;
        }//end BPEcomposedParameter:GetSeparator

        public bool IsUsed()
        {
            return used;
        }//end BPEcomposedParameter:IsUsed

        public int GetLastFieldIndex()
        {
            // Returns -1 when no field has been added.
            return arrField.Length - 1;
        }//end BPEcomposedParameter:GetLastFieldIndex

        public string GetParName()
        {
	        return composedParName;
        }//end BPEcomposedParameter:GetParName

        public void AddField(string text)
        {
            int index = arrField.Length;
            // Array.Resize copies into a new array, so each added field copies all existing ones.
            // The new field's position equals its index.
            Array.Resize(ref arrField, index + 1);
            // Length 0 means SetStrValField never truncates this field. The field keeps the
            // separator current now, even if SetSeparator changes it later.
            arrField[index] = new BPEfield(text, separator, index, 0);
        }//end BPEcomposedParameter:AddField

        public string GetComposedValues()
        {
            string text = "";
            // Values "1", "2", "3" with separator ";" give "1;2;3". A field never set adds
            // nothing, leaving an empty slot between separators.
            for (int i = 0; i < arrField.Length; i++)
            {
                if (i > 0)
                {
                    text += separator;
                }
                text += arrField[i].GetVal();
            }
            return text;
        }//end BPEcomposedParameter:GetComposedValues
        
        public string GetMemoField(int fieldIndex)
        {
            if (fieldIndex >= 0 && fieldIndex < arrField.Length)
            {
                return arrField[fieldIndex].GetText();
            }
            return null;//should not be the case
        }//end BPEcomposedParameter:GetMemoField

        public string GetStrValField(int fieldIndex)
        {            
            if (fieldIndex >= 0 && fieldIndex < arrField.Length)
            {
                return arrField[fieldIndex].GetVal();
            }
            return null;
        }//end BPEcomposedParameter:GetStrValField

        public void SetStrValField(string str, int fieldIndex)
        {
            if (fieldIndex < 0 || fieldIndex >= arrField.Length)
            {
                return;
            }
            // An empty part leaves the stored value unchanged, so "1;;3" keeps the old middle
            // value.
            if (str == null || str.Length == 0)
            {
                return;
            }
            BPEfield field = arrField[fieldIndex];
            // Only the text before the first separator is kept.
            string value = str.Split(new string[] { separator }, StringSplitOptions.None)[0];
            if (field.GetLen() > 0 && value.Length > field.GetLen())
            {
                value = value.Substring(0, field.GetLen());
            }
            field.SetVal(value);
            
        }//end BPEcomposedParameter:SetStrValField

        public void SetComposedValues(string ans)
        {
            if (ans == null)
            {
                return;
            }
            string[] parts = ans.Split(new string[] { separator }, StringSplitOptions.None);
            // Extra parts are dropped, and fields without a part keep their values.
            for (int i = 0; i < parts.Length && i < arrField.Length; i++)
            {
                SetStrValField(parts[i], i);
            }
            // Set even when no field changed, but never for a null answer.
            used = true;
        }//end BPEcomposedParameter:SetComposedValues

        /// <summary>
        /// sect is the parameter's name, par its parts' names with ':' between them: each part
        /// becomes a field (its text the name) with no value and no library yet. For example
        /// "IP1:IP2" gives two parts.
        /// </summary>
        public void SetData(string sect, string par)
        {
            composedParName = sect;
            string[] names = par.Split(':');
            arrIndexedStrPar = new string[names.Length];
            listValues = new List<ArrayList>();
            listCompParValues = new List<int>();
            foreach (string name in names)
            {
                AddField(name);
                listValues.Add(new ArrayList());
                listCompParValues.Add(0);
            }
            MergeFromAllIndexedStrings();
        }//end BPEcomposedParameter:SetData

        /// <summary>
        /// The indexed strings become the fields' values and compoundPar their join: "192",
        /// "168", "1", "10" with "." give "192.168.1.10".
        /// </summary>
        public string MergeFromAllIndexedStrings()
        {
            for (int i = 0; i < arrField.Length; i++)
            {
                arrField[i].SetVal(arrIndexedStrPar[i]);
            }
            compoundPar = GetComposedValues();
            return compoundPar;
        }//end BPEcomposedParameter:MergeFromAllIndexedStrings

        /// <summary>
        /// Each part's selected library value, or its own value when it has no library, joined
        /// by the separator.
        /// </summary>
        public string GetAllSelectedValues()
        {
            string text = "";
            for (int i = 0; i < arrField.Length; i++)
            {
                if (i > 0)
                {
                    text += separator;
                }
                text += (listValues[i].Count > 0) ? listValues[i][listCompParValues[i]].ToString() : arrField[i].GetVal();
            }
            return text;
        }//end BPEcomposedParameter:GetAllSelectedValues

	}//end class

}
