/*
 * Handles a purchase-result reply: it parses the XML and treats it as a success only when Result
 * is 0 and State is 1, calling FailedCash otherwise or when the request reports an error.
 */
using UnityEngine;

using System;
using System.Xml;


public class PurchaseResultListener : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	void SuccessCash()
	{ 
	}

	void FailedCash()
	{
		ShowFailedDialog();
	}


	void recv_PurchaseResultSuccess(string xmlString)
	{
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		try
		{
			xmlDoc.LoadXml(xmlString);
		}
		catch(XmlException e)
		{
			
		}
		
		XmlNode newsNode = xmlDoc.FirstChild;
		XmlNode rankAllNode = newsNode.SelectSingleNode("Result");

		
		string retCode = rankAllNode.InnerText;
        GlobalData.Log("clubCreate : " + rankAllNode.InnerText);
		
		
		// A nonzero Result fails before State is read; after that, State must be exactly 1, so a
		// State of 0 or 2 also fails.
		int ret = Int32.Parse(rankAllNode.InnerText);
		if(ret != 0)
		{
			FailedCash();
			
			return;
		}
		


        rankAllNode = newsNode.SelectSingleNode("State");

        retCode = rankAllNode.InnerText;
        GlobalData.Log("clubCreate : " + rankAllNode.InnerText);
        if (Int32.Parse(rankAllNode.InnerText) != 1) {
            FailedCash();

            return;
        }


        ShowSuccessDialog();

    }


	void error_PurchaseResultFailed()
	{
		FailedCash();
	}


	void ShowSuccessDialog()
	{
	}

	void ShowFailedDialog()
	{
	}

}
