/*
 * Holds a category's name and ID as two public strings, both set by the constructor.
 */
namespace WSAUtilityUI
{
    class WSCategory
    {

        public string CategoryName;
        public string CategoryID;

        public WSCategory(string strCategoryName,string strCategoryID)
        {
            CategoryName = strCategoryName;
            CategoryID = strCategoryID;
        }
       
    }
}
