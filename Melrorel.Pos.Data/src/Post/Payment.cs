namespace Melrorel.Pos.Data.Post
{
    /// <summary>
    /// Represents cash the customer gives to Pay for the Sale.
    /// </summary>
    public class Payment
    {
        #region Data Members

        #region member variables

        private float m_amount;    //  money quantity given by customer to pay for a Sale

        #endregion member variables

        #endregion Data Members

        #region Construction

        /// <summary>
        /// Constructs a <code>Payment</code>.
        /// </summary>
        /// <param name="cashTendered">
        ///  Cash received from a customer.
        /// </param>
        public Payment(float cashTendered)
        {
            // This is the only place the amount is set; Amount has no setter, so a Payment never
            // changes after construction.
            m_amount = cashTendered;
        }

        /// <summary>
        /// Default constructror
        /// </summary>
        public Payment()
        {
        }

        #endregion Construction

        #region Methods

        #region getters and setters

        
        /// <summary>
        /// Gets the amount of the Payment
        /// </summary>
        public float Amount
        {
            // A Payment built with the parameterless constructor reports 0.
            get
            {
                return m_amount;
            }
            
        }

        #endregion getters and settes

        #endregion Methods

    }
}
