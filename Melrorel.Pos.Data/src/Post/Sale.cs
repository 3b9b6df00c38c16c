/*
 * Models a sale as a list of SaleListItem entries plus one Payment. MakeLineItem adds an item,
 * total sums each item's subTotal, and MakePayment stores the cash tendered. GetBalance returns
 * tendered minus total, e.g. subtotals 30 and 12.5 with 50 tendered give 7.5, all in float
 * arithmetic. MakePayment must run before GetBalance, since payment stays null until then.
 */
using System;
using System.Collections;

namespace Melrorel.Pos.Data.Post
{
	public class Sale
	{
		private bool isComplete;
		private ArrayList lineItem = new ArrayList();
		private DateTime date = new DateTime();
        private Payment payment;

        public Sale()
        { }

		public float GetBalance()
		{
			return payment.Amount - total();
		}

		public void BecomeComplete()
		{   
            // Only sets the flag; nothing checks payment or balance first.
            isComplete = true;
		}

		public void MakeLineItem(ProductSpecification spec, int quantity)
		{
			lineItem.Add(new SaleListItem(spec, quantity));
		}

		public float total()
		{
			float totals = 0;
			
            IEnumerator itor = lineItem.GetEnumerator();
			while (itor.MoveNext())
			{ 
                // The ArrayList is untyped, so each entry is cast; anything other than a
                // SaleListItem would throw here, though only MakeLineItem adds entries.
                totals = totals + ((SaleListItem)itor.Current).subTotal();
			}

			return totals;
		}

		public void MakePayment(float cashTendered)
		{
			payment = new Payment(cashTendered);
		}

		public bool IsComplete()
		{
			return isComplete;
		}
	}
}
