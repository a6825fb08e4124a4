using System;
using System.Data.SqlClient;
using ZENRIVAN.Framework.Base.Exceptions;
using ZENRIVAN.Framework.Utils;
using ZENRIVAN.Framework.Base;

namespace ZENRIVAN.Framework.DAL
{
	/// <summary>
	/// Null safe conversions of database values.
	/// </summary>
	public sealed class NullSafe
	{
		/// <summary>
		/// Wildcard default value
		/// </summary>
		public const Int32 WILDCARD_ID = -1;
		
		/// <summary>
		/// Private Constructor
		/// </summary>
		private NullSafe(){}

		/// <summary>
		/// Returns Null Safe String to Caller
		/// </summary>
		/// <param name="arg">Object to be type casted to String</param>
		/// <returns></returns>
		public static string NullSafeString(Object arg)
		{
			return NullSafeString(arg, "");
		}

		/// <summary>
		/// Returns Null Safe String to Caller
		/// </summary>
		/// <param name="arg">Object to be type casted to String</param>
		/// <param name="returnIfEmpty">String to be returned if arguement is not castable</param>
		/// <returns></returns>
		public static string NullSafeString(Object arg, string returnIfEmpty)
		{
			string sReturnString = returnIfEmpty;
			// Null, DBNull and any value whose text is empty all yield returnIfEmpty. The check
			// runs before Trim, so whitespace-only input passes it and comes back as an empty
			// string, not the fallback.
			if ( arg == DBNull.Value || arg == null || arg.ToString() == string.Empty ) 
			{
				sReturnString = returnIfEmpty;
			} 
			else 
			{
				try 
				{
					sReturnString = arg.ToString().Trim();
				} 
				catch 
				{
					sReturnString = returnIfEmpty;
				}
			}
			return sReturnString;
		}
		
        		/// <summary>
		/// Returns Null Safe Integer to Caller
		/// </summary>
		/// <param name="arg">Object to be type casted to Integer</param>
		/// <returns></returns>
		public static Int32 NullSafeInteger(Object arg) 
		{
			// The one-argument numeric overloads default to WILDCARD_ID, so a missing value reads
			// as -1, not 0.
			return NullSafeInteger(arg, WILDCARD_ID);
		} 

		/// <summary>
		/// Returns Null Safe Integer to Caller
		/// </summary>
		/// <param name="arg">Object to be type casted to Integer</param>
		/// <param name="returnIfEmpty">Integer to be returned if arguement is not castable</param>
		/// <returns></returns>
		public static Int32 NullSafeInteger(Object arg, Int32 returnIfEmpty) 
		{
			Int32 iReturnInteger = returnIfEmpty;

			// Empty input and failed conversions both return returnIfEmpty, so callers cannot tell
			// a missing value from a bad one.
			if ( arg == DBNull.Value || arg == null || arg.ToString() == string.Empty ) 
			{
				iReturnInteger = returnIfEmpty;
			} 
			else 
			{
				try 
				{
					// Only an exact boxed Int32 is unboxed directly. Other types go through their
					// string form, so a boxed Int64 of 5 gives 5, while a decimal 5.5 renders as
					// "5.5", fails to parse and returns the fallback.
					if (arg is Int32) 	
					{
						iReturnInteger = (Int32) arg;
					}
					else 
					{
						iReturnInteger = Convert.ToInt32(Convert.ToString(arg));
					}
				} 
				catch 
				{
					iReturnInteger = returnIfEmpty;
				}
			}
			return iReturnInteger;
		}

		/// <summary>
		/// Returns Null Safe Short to Caller
		/// </summary>
		/// <param name="arg">Object to be type casted to Short</param>
		/// <returns></returns>
		public static Int16 NullSafeInteger16(Object arg) 
		{
			// The Int32 constant -1 fits in Int16, so the default fallback here is also -1.
			return NullSafeInteger16(arg, WILDCARD_ID);
		} 

		/// <summary>
		/// Returns Null Safe Short to Caller
		/// </summary>
		/// <param name="arg">Object to be type casted to Short</param>
		/// <param name="returnIfEmpty">Short to be returned if arguement is not castable</param>
		/// <returns></returns>
		public static Int16 NullSafeInteger16(Object arg, Int16 returnIfEmpty) 
		{
			Int16 iReturnVar = returnIfEmpty;

			if ( arg == DBNull.Value || arg == null || arg.ToString() == string.Empty ) 
			{
				iReturnVar = returnIfEmpty;
			} 
			else 
			{
				try 
				{
					// As with Int32, anything that is not a boxed Int16 is parsed from text;
					// "40000" overflows Int16 and returns the fallback.
					if (arg is Int16) 	
					{
						iReturnVar = (Int16) arg;
					}
					else 
					{
						iReturnVar = Convert.ToInt16(Convert.ToString(arg));
					}
				} 
				catch 
				{
					iReturnVar = returnIfEmpty;
				}				
			}
			return iReturnVar;
		}

		/// <summary>
		/// Returns Null Safe Decimal to Caller
		/// </summary>
		/// <param name="arg">Object to be type casted to Decimal</param>
		/// <returns></returns>
		public static decimal NullSafeDecimal(Object arg) 
		{
			return NullSafeDecimal(arg, WILDCARD_ID);
		} 

		/// <summary>
		/// Returns Null Safe Decimal to Caller
		/// </summary>
		/// <param name="arg">Object to be type casted to Decimal</param>
		/// <param name="returnIfEmpty">Decimal to be returned if arguement is not castable</param>
		/// <returns></returns>
		public static decimal NullSafeDecimal(Object arg, decimal returnIfEmpty) 
		{
			decimal decReturnVar = returnIfEmpty;

			if ( arg == DBNull.Value || arg == null || arg.ToString() == string.Empty ) 
			{
				decReturnVar = returnIfEmpty;
			} 
			else 
			{
				try 
				{
					// A non-decimal value goes through ToString and back, so doubles convert
					// through their text, such as 0.1 giving "0.1" and then 0.1m. Parsing uses the
					// current culture.
					if (arg is decimal) 	
					{
						decReturnVar = (decimal) arg;
					}
					else 
					{
						decReturnVar = Convert.ToDecimal(Convert.ToString(arg));
					}
				} 
				catch 
				{
					decReturnVar = returnIfEmpty;
				} 
				
			}
			return decReturnVar;
		} //end of method

		/// <summary>
		/// Returns Null Safe Double to Caller
		/// </summary>
		/// <param name="arg">Object to be type casted to Double</param>
		/// <returns></returns>
		public static double NullSafeDouble(Object arg) 
		{
			return NullSafeDouble(arg, WILDCARD_ID);
		} 

		/// <summary>
		/// Returns Null Safe Double to Caller
		/// </summary>
		/// <param name="arg">Object to be type casted to Double</param>
		/// <param name="returnIfEmpty">Double to be returned if arguement is not castable</param>
		/// <returns></returns>
		public static double NullSafeDouble(Object arg, double returnIfEmpty) 
		{
			double dReturnVar = returnIfEmpty;

			if ( arg == DBNull.Value || arg == null || arg.ToString() == string.Empty ) 
			{
				dReturnVar = returnIfEmpty;
			} 
			else 
			{
				
				try 
				{
					// Parsing uses the current culture, so "1.5" may fail and return the fallback
					// under a culture that uses a comma as the decimal separator.
					if (arg is double) 	
					{
						dReturnVar = (double) arg;
					}
					else 
					{
						dReturnVar = Convert.ToDouble(Convert.ToString(arg));
					}

				} 
				catch 
				{
					dReturnVar = returnIfEmpty;
				}
				
			}
			return dReturnVar;
		} //end of method


		/// <summary>
		/// Returns Null Safe Boolean to Caller
		/// </summary>
		/// <param name="arg">Object to be type casted to Boolean</param>
		/// <returns></returns>
		public static bool NullSafeBoolean(Object arg) 
		{
			// Null, empty and unparsable values all read as false; there is no caller-supplied
			// fallback here.
			bool bReturnVar = false;
			if (arg == DBNull.Value || arg == null || arg.ToString() == string.Empty ) 
			{
				bReturnVar = false;
			} 
			else 
			{
				try 
				{
					if (arg is Boolean) 	
					{
						bReturnVar = (Boolean) arg;
					}
					else 
					{
						// Only the text "True" or "False" (any case) parses. A stored 1 or "Y"
						// fails and returns false.
						bReturnVar = Convert.ToBoolean(Convert.ToString(arg));
					}
					
				} 
				catch 
				{
					bReturnVar = false;
				}
				
			}
			return bReturnVar;
		} 
	}
}
