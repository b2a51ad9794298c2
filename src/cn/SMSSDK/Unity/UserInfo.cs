/*
 * Plain public-field record of one SMS user: id, phone number, avatar, nickname and area code.
 */
using UnityEngine;
using LitJson;
namespace cn.SMSSDK.Unity {
	public class UserInfo
	{
		public string uid;/**<用户唯一标识*/		
	    public string phoneNumber; /**<用户的手机号码*/		
		public string avatar;/**<用户自定义头像*/			
	    public string nickName;/**<用户昵称*/		
		public string zone;/**<用户的区号*/

	}
}
