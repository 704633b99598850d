/*
 * Copies values between an object's public fields and a string dictionary keyed by field name.
 * Reflect parses one row into the fields; ReadSaveData turns each field into text.
 */
using System.Collections.Generic;

public static class ReflectUtil
{
    /// <summary>
    /// Fills the public fields of target from row _id; only int, float, bool and string fields are
    /// set, others are skipped.
    /// </summary>
    public static T Reflect<T>(T target, Dictionary<int, Dictionary<string, string>> saveData,int _id)
    {
        // Fields come from T, not from the runtime type of target.
        System.Reflection.FieldInfo[] dataFieldInfo = typeof(T).GetFields();
        foreach (System.Reflection.FieldInfo fieldInfo in dataFieldInfo)
        {
            if (fieldInfo.FieldType == typeof(int))
            {
                // A missing row or field name throws KeyNotFoundException; text that does not
                // parse throws FormatException.
                fieldInfo.SetValue(target, int.Parse(saveData[_id][fieldInfo.Name]));
            }
            else if (fieldInfo.FieldType == typeof(float))
            {
                fieldInfo.SetValue(target, float.Parse(saveData[_id][fieldInfo.Name]));
            }
            else if (fieldInfo.FieldType == typeof(bool))
            {
                fieldInfo.SetValue(target, bool.Parse(saveData[_id][fieldInfo.Name]));
            }
            else if (fieldInfo.FieldType == typeof(string))
            {
                fieldInfo.SetValue(target, saveData[_id][fieldInfo.Name]);
            }
        }
        return target;
    }

    public static Dictionary<string, string> ReadSaveData<T>(T target)
    {
        Dictionary<string, string> myData = new Dictionary<string, string>();
        System.Reflection.FieldInfo[] typeFieldInfo = typeof(T).GetFields();
        for (int i = 0; i < typeFieldInfo.Length; i++)
        {
            // bool values become "True" or "False", which bool.Parse in Reflect reads back; a null
            // field value throws here.
            myData.Add(typeFieldInfo[i].Name, typeFieldInfo[i].GetValue(target).ToString());
        }
        return myData;
    }
}
