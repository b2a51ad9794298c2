/*
 * Declares a component whose Start method does nothing.
 */
using System.Web;
using OfficeOpenXml;
using UnityEngine;

public class LGReadExcel : MonoBehaviour {

    void Start () {
        
	}
}
