using System;
using UnityEngine;

namespace com.adjust.sdk.purchase
{
	/// <summary>
	/// Only the Android call takes a callback for its result. The iOS call returns nothing. A call
	/// that omits sceneName passes "AdjustPurchase", which is bound at each call site.
	/// </summary>
	public interface IAdjustPurchase
	{	
		/*	Initializes SDK
		 * 
		 * @param config 	Configuration object.
		 */
		void Init(ADJPConfig config);
	
		/*	Verifies an iOS purchase.
		 * 
		 * @param receipt 		Receipt data
		 * @param transactionId Identifier of transaction
		 * @param productId 	Product id
		 * @param sceneName 	Scene name
		 */
		void VerifyPurchaseiOS(string receipt, string transactionId, string productId, string sceneName = "AdjustPurchase");

		/*	Verifies an Android purchase.
		 * 
		 * @param itemSku 				Item SKU
		 * @param itemToken 			Token of item
		 * @param developerPayload 		Developer payload (may be empty)
		 * @param verificationInfoCallback	callback receiving the verification result
		 */
		void VerifyPurchaseAndroid(string itemSku, string itemToken, string developerPayload, Action<ADJPVerificationInfo> verificationInfoCallback);	
	}
}
