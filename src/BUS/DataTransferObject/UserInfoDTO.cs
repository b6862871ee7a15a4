using System;

namespace BusMapProject.BUS.DataTransferObject
{
    /// <summary>
    /// Lớp đối tượng User
    /// </summary>
    public class UserInfoDTO
    {
        #region thuoc tinh
        /// <summary>
        /// UserID
        /// </summary>
        private String strUserID;

        /// <summary>
        /// FacebookID
        /// </summary>
        private String strFacebookID;

        /// <summary>
        /// Ngày tạo
        /// </summary>
        private String strDateTime;

        /// <summary>
        /// Ngày share gần nhất
        /// </summary>
        private String strShareTime;
        #endregion

        #region Getter - Setter
        /// <summary>
        /// Setter - Getter UserID
        /// </summary>
        public String UserID
        {
            // All fields, including the two dates, are plain strings with no parsing or
            // validation. Whatever the caller sets is stored as given, including null.
            get { return this.strUserID; }
            set { this.strUserID = value; }
        }
        /// <summary>
        /// Setter - Getter FacebookID
        /// </summary>
        public String FacebookID
        {
            get { return this.strFacebookID; }
            set { this.strFacebookID = value; }
        }

        /// <summary>
        /// Setter - Getter Ngày tạo
        /// </summary>
        public String DateTime
        {
            // Inside this class the simple name DateTime binds to this string property. Code here
            // that needs the system type must write System.DateTime.
            get { return this.strDateTime; }
            set { this.strDateTime = value; }
        }
        /// <summary>
        /// Setter - Getter Ngày share gần nhất
        /// </summary>
        public String ShareTime
        {
            get { return this.strShareTime; }
            set { this.strShareTime = value; }
        }
        #endregion
        }
}
