/*
 * Builds the Alipay order string by joining title, price and description with "|" and passing it
 * to CreateAppOrder, then turns each "&amp;" back into "&".
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using Rabbit;


public class PayUtil
{
    public static string GetAliPayOrderInfo(string title, string price,string des)
    {
        RabbitMessage appLic = new RabbitMessage();
        string parm = title + "|" + price + "|"+des; 
        string sss = appLic.CreateAppOrder(parm);
        return sss.Replace("&amp;", "&");        
    }

}
