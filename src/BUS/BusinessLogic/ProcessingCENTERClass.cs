namespace BusMapProject.BUS.BusinessLogic
{
    public class ProcessingCENTERClass
    {
        //Trả về true khi chuỗi dài quá iMax kí tự
        public static bool CheckInputValue(string strValue, int iMax)
        {
            return strValue.Length > iMax;
        }
    }
}
