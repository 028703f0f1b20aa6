using UnityEngine;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using JsonFx.Json;

internal class InappPurchase {
	public String orderId { get; set; } /* 구매 order Id */
	public String packageName { get; set; } /* 패키지 명 */
	public String productId { get; set; } /* 구매 item Id */
	public long purchaseTime { get; set; } /* 구매 시간 */
	public int purchaseState { get; set; } /* 구매 상태 */
	public String purchaseToken { get; set; } /* 구매 Token */
}

/// <summary>
/// Android receipt: the store signature with the parsed purchase data.
/// </summary>
internal class InappPurchaseData_Android {
	public String Signature { get; set; }
	public InappPurchase Purchase { get; set; }
}

internal class InappPurchaseData_Ios {
	public String item_name { get; set; }
	public String sandbox { get; set; }
	public String receipt_data { get; set; }
	public String transaction_id { get; set; }
}

internal class GAME_BUY_CHIP {
	public int account_seq_no;
	public string account_real = string.Empty;
	public string pay_platform = string.Empty; /* google, apple, humension, amazone, telecom, onestore */
	public string order_id = string.Empty;
}

internal class InappPurchaseResponse {
	public GAME_BUY_CHIP BUY_CHIP;
	public string proc_stat = string.Empty; /** 처리 상태(SUCCESS | FAIL) */
	public string proc_msg = string.Empty; /** 처리 구분(SUCCES: OK | FAIL: NG, 실패 사유) */
}

/// <summary>
/// Local record of a payment, kept in PaymentLocalData.listPaymentLocal.
/// </summary>
internal class PaymentLocal { /** 로컬 기록용 일단 필요속성만 추가함 */
	public int iUSN;
	public string strLoginToken;
	public int iItemNo;
	public string strOrderID;
	public string strPayment;		/** 결제 판매자 */
	public string strOrder_seq;		/** 결제 주문 고유번호 */
	public string strOrder_key;		/** 결제 주문 sng 코드 */
	public string strOS;			/** OS */
};

internal class SEND_DATA {
	public int p_itemNo;
	public string strPayment;			/** 결제 판매자 */
	public string p_pre_prder_seq;		/** 결제 주문 고유번호 */
	public string p_pre_order_key;		/** 결제 주문 sng 코드 */
};

internal class SEND_RESULT {
	public string order_id;
	public string order_res;
};

internal class PaymentLocalData {
	public List<PaymentLocal> listPaymentLocal = new List<PaymentLocal>();
};
