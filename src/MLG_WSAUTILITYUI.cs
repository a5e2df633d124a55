/*
 * Holds the numeric IDs of this module's UI strings, which FieldSettingUI passes as keys into the
 * WSAUTILITYUI.mlg table, and a lookup from an ID's name to its value.
 */
using System;

namespace WSAUtilityUI
{
    public class MLG_WSAUTILITYUI
    {
        public enum strID
        {
            PP_STATIC_FIELDCANUSE = 1,
            PP_STATIC_SHOWFIELD = 2,
            PP_BTN_MOVEUP = 3,
            PP_BTN_MOVEDOWN = 4,
            PP_BTN_REMOVE = 5,
            PP_BTN_DEFAULT = 6,
            PP_STATICE_FIELDDETIAL = 7,
            PP_STATIC_WIDTH = 8,
            PP_STATIC_PIXEL = 9,
            PP_STATIC_ALIGN = 10,
            PP_RADIO_ALIGNLEFT = 11,
            PP_RADIO_ALIGNCENTER = 12,
            PP_RADIO_ALIGNRIGHT = 13,
            PP_MENU_FILE_EXPORT = 14,
            PP_MENU_EDIT = 15,
            PP_MENU_EDIT_DEL = 16,
            PP_MENU_EDIT_MARKREAD = 17,
            PP_MENU_EDIT_MARKUNREAD = 18,
            PP_MENU_EDIT_SETTINGCATEGORY = 19,
            PP_MENU_TOOL_COMBINE = 20,
            PP_MENU_TOOL_SEPARATE = 21,
            PP_MENU_RUN_MAIL_SEND = 22,
            PP_MENU_RUN_MAIL_ADDRESSER = 23,
            PP_MENU_RUN_MAIL_DUPLICATE = 24,
            PP_MENU_RUN_MAIL_CONFIDENTAL = 25,
            PP_MENU_RUN_MAIL_APPENDIX = 26,
            PP_MENU_RUN_HYPERLINK = 27,
            PP_MENU_RUN_ADDRESSMAP = 28,
            PP_CATEGORY_MANAGEMENT = 29,
            PP_DELETE_CATEGORY = 30,
            PP_ADD_CATEGORY = 31,
            PP_RENAME = 32,
            PP_SET_MAIN_CATEGORY = 33,
            PP_BTN_OK = 34,
            PP_BTN_CANCEL = 35,
            PP_MSG_EXISTCATEGORY = 36,
            PP_MSG_DELETECATEGORY = 37,
            PP_NEW_CATEGORY = 38,
        };

        /// <summary>
        /// Converts a member name such as "PP_BTN_OK" to its ID, matching case exactly. Any
        /// failure, including null, empty or unknown text, returns 0, which no member has because
        /// IDs start at 1. Enum.Parse also accepts numeric text, so "99" gives the unnamed value
        /// 99.
        /// </summary>
        public static strID GetIDByString(string oneStr)
        {
            try
            {
                strID id = (strID)Enum.Parse(typeof(strID), oneStr);
                return id;
            }
            catch (Exception )
            {
                return 0;
            }
        }
    }
            
}
