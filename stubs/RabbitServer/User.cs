// Stand-in for the app's SOAP server RabbitMessage.asmx: a small working replacement
// (a billing stand-in). This file holds the in-memory user record.
namespace RabbitServer
{
    /// <summary>One row of the stand-in's user table (the columns of the service's UserInfo, plus islogin).</summary>
    public class User
    {
        public string Account;
        public string Password;
        public string Tel;
        public string Email;
        public string Data;
        public string Remarks;
        public string Agency;
        public int Ispay;
        public int Isfavorable;
        /// <summary>The last value set through UpdateValue("islogin='...'") (the app sends its device id).</summary>
        public string Islogin;

        public User Clone() => (User)MemberwiseClone();

        public override string ToString() => $"User(Account={Account}, Tel={Tel}, Data={Data}, Ispay={Ispay}, Isfavorable={Isfavorable}, Islogin={Islogin})";
    }
}
