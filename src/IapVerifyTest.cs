using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Umeng.GA;
using UnityEngine.Purchasing;

public class IapVerifyTest : MonoBehaviour, IStoreListener
{
	public Image m_image, m_image_not;
	public Sprite En_sprite;
	public Sprite Ch_sprite;
	/// <summary>
	/// Static so the controller outlives this instance; Start skips initialization when an earlier
	/// instance already set it.
	/// </summary>
	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

	public Text debText = null;

	public const string product_1 = "remove_ads";		//去除广告
	public const string product_2 = "package2";			//虚拟礼包1
	public const string product_3 = "package3";			//虚拟礼包2


	public bool isGooglePlay = true;

	// Use this for initialization
	void Start ()
	{	
		// When isGooglePlay is false, purchasing is never initialized and every BuyProductID call
		// logs "Not initialized".
		if (isGooglePlay)
		{
			if (m_StoreController == null)
			{
				InitializePurchasing();
			}
		}	
		SetImage();
	}

	/// <summary>
	/// 去除广告商品按钮 test
	/// </summary>
	public void butBtnP1()
	{
		BuyProductID(product_1);
		if (VoiceContorller.Instence != null)
		{
			VoiceContorller.Instence.PlayDiJi();
		}
	}

	/// <summary>
	/// 虚拟礼包1商品按钮
	/// </summary>
	public void butBtnP2()
	{
		BuyProductID(product_2); 
	}

	/// <summary>
	/// 虚拟礼包2商品按钮
	/// </summary>
	public void butBtnP3()
	{
		BuyProductID(product_3);
	}

	/// <summary>
	/// 设置语言图片
	/// </summary>
	public void SetImage()
	{
		// A value of 1 selects the Chinese sprite; any other value selects English.
		if(PlayerAccountDB.SettingLaunguage == 1)
		{
			m_image.sprite = Ch_sprite;
			m_image_not.sprite = Ch_sprite;
		}
		else
		{
			m_image.sprite = En_sprite;
			m_image_not.sprite = En_sprite;
		}
	}

	/// <summary>
	/// 购买商品
	/// </summary>
	/// <param name="productId">商品ID</param>
	public void BuyProductID(string productId)
	{
		UmengAnalytics.Instence.AnalyticsEvent("Click_NoAds");

		if (IsInitialized())
		{
			// Fetch the Product reference to this item's Product identifier from the Purchasing system's products collection.
			Product product = m_StoreController.products.WithID(productId);

			// WithID returns null for an id not registered in InitializePurchasing;
			// availableToPurchase is false when the store did not return the product.
			if (product != null&&product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

				// Asynchronously purchase the product, which will fire one of the
				// IStoreListener's OnProductPurchased() or OnPurchaseFailed() events.
				m_StoreController.InitiatePurchase(product);
			}
			else
			{
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}

	/// <summary>
	/// 购买回调
	/// </summary>
	/// <param name="args"></param>
	/// <returns></returns>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// The receipt is Unity's JSON wrapper holding "Store" and "Payload"; if it does not
		// decode, the purchase is still completed.
		Dictionary<string, object> dic = (Dictionary<string, object>)MiniJson.JsonDecode(args.purchasedProduct.receipt);
		if (dic == null)
			return PurchaseProcessingResult.Complete;

		string store = (string)dic["Store"];
		string payload = (string)dic["Payload"];

		// The grant, the analytics events and the banner removal run only while HaveAds is 0, so a
		// repeat purchase grants nothing more.
		if (PlayerAccountDB.HaveAds == 0)
		{
			UmengAnalytics.Instence.AnalyticsEvent("Buy_NoAds");
			
			UmengAnalytics.Instence.AnalyticsPay(6, PaySource.AppStore, 6);
			
			PlayerAccountDB.SetHaveAds(1);
			
			FyberUIManger.Instance.BannerAdsDestoryButtonOnclick();
		}

		ShowTExt("收据 : " + payload);

		try
		{
			string jsonString = "{\"receipt-data\":\"" + payload + "\"}";
			byte[] postBytes = Encoding.UTF8.GetBytes(jsonString);
			
			WebRequest myReq = WebRequest.Create("https://buy.itunes.apple.com/verifyReceipt");
			myReq.Method = "POST";
			myReq.ContentType = "application/json";
			// ContentLength is the UTF-8 byte count, which can exceed the character count.
			myReq.ContentLength = postBytes.Length;
			
			using (Stream stream = myReq.GetRequestStream())
			{
				stream.Write(postBytes, 0, postBytes.Length);
				stream.Flush();
			}

			Debug.Log("----向商城请求 : " + jsonString);
			
			// GetResponse blocks the calling thread until the server replies; the reply is only
			// logged.
			WebResponse response = myReq.GetResponse();
			string result = string.Empty;
			using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
			{
				result = streamReader.ReadToEnd().Trim();
			}

			Debug.Log("----商城回复 : " + result);
		}
		catch (Exception ex)
		{
			Debug.LogWarning("Exception: " + ex.Message);
		}
		// Returning Complete tells Unity IAP the purchase is finished, so it is not delivered
		// again on the next launch.
		return PurchaseProcessingResult.Complete;	
	}
	

	/// <summary>
	/// 适配器初始化成功
	/// </summary>
	/// <param name="controller"></param>
	/// <param name="extensions"></param>
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
		//IAP content successfully initialized.
		Debug.Log("内购初始化成功");
		ShowTExt("内购初始化成功");
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		//Handle Failed Initialize Error
		Debug.LogWarning("内购初始化失败, " + error.ToString());
		ShowTExt("内购初始化失败");
	}

	public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
	{
		//Handle Failed Purchase Error     
		Debug.LogWarning("商品购买失败, 商品信息 : " + item.definition.id + " 错误原因 :" + r.ToString());
		ShowTExt("商品购买失败, 商品信息 : " + item.definition.id + " 错误原因 :" + r.ToString());
	}

	/// <summary>
	/// 显示文本
	/// </summary>
	/// <param name="str"></param>
	public void ShowTExt(string str)
	{
		if(debText != null)
		{
			debText.text = str;
		}
	}

	
	/// <summary>
	/// 初始化inapp setting
	/// </summary>
	public void InitializePurchasing()
	{
		//1.已经初始化了,不需要重新初始化
		if (IsInitialized())
		{
			return;
		}

		//2.设置内购方式
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		//3.添加需要内购的商品
		builder.AddProduct(product_1, ProductType.Consumable);
		// All three are Consumable, so the store lets each be bought again.
		builder.AddProduct(product_2, ProductType.Consumable);
		builder.AddProduct(product_3, ProductType.Consumable); 

		//4.构建UnityPurchasing设置适配器
		UnityPurchasing.Initialize(this, builder);
	}

	/// <summary>
	/// 判断是否已经初始化适配器
	/// </summary>
	/// <returns></returns>
	private bool IsInitialized()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

		
}
