namespace ZENRIVAN.Framework.Business.DAL.StoredProcedures
{
   ////////////////////////////////////////////////////////////////////////////
   // Interface: IBaseStoredProcedure
   ////////////////////////////////////////////////////////////////////////////
   ///	<summary>
   /// Common interface for stored procedure objects that can provide the SQL
   /// code used to create them on the chosen database.
   /// </summary>
   ///////////////////////////////////////////////////////////////////////////
   public interface IBaseStoredProcedure
   {
      /// <summary>
      /// Returns the DDL that creates the procedure for the current database type. Callers execute
      /// it directly.
      /// </summary>
      string         GetSQLCreationCode();
   }
}
