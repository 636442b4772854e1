/*
 * Holds one store purchase as three strings fixed at construction, each with a getter and none
 * with a setter; Utility.PrepareTransactionJson turns each one it finds into an entry keyed by
 * product identifier, carrying its transaction id and receipt.
 */
using System;

/// <summary>
/// A store purchase waiting for the server's verification, kept in inapp.txt.
/// </summary>
[Serializable]
public class Transaction
{
	private string productIdentifier;
	private string transactionId;
	private string base64EncodedTransactionReceipt;

	public Transaction(string productIdentifier, string transactionId, string base64EncodedTransactionReceipt)
	{
		this.productIdentifier = productIdentifier;
		this.transactionId = transactionId;
		this.base64EncodedTransactionReceipt = base64EncodedTransactionReceipt;
	}

	public virtual string GetProductIdentifier()
	{
		return this.productIdentifier;
	}

	public virtual string GetTransactionId()
	{
		return this.transactionId;
	}

	public virtual string GetBase64EncodedTransactionReceipt()
	{
		return this.base64EncodedTransactionReceipt;
	}
}
