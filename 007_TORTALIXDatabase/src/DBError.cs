/*
 * Maps provider error messages to a DatabaseErrorType and that type to a user-facing explanation.
 * Diagnose lowercases the message and, per database type, tests a sequence of substrings,
 * returning the type of the first match and Unknown when none match; database types without a case
 * throw. ErrorDescription turns such a type into the text to show.
 */
using System;


namespace TORTALIX.Database
{
    public static class DBError
    {
        public static DatabaseErrorType Diagnose(DatabaseType DatabaseType, string DatabaseErrorMessage)
        {
            // All search phrases below are lowercase, so lowercasing the message makes matching
            // case-insensitive; a null message throws here.
            string sErr = DatabaseErrorMessage.ToLower();

            switch (DatabaseType)
            {
                // Access has two wordings each for duplicate index errors, related records and
                // required related records, each checked separately.
                case DatabaseType.Access:

                    if (sErr.Contains("duplicate value in index"))
                        return DatabaseErrorType.InvalidKey;

                    if (sErr.Contains("duplicate values in the index"))
                        return DatabaseErrorType.InvalidKey;

                    if (sErr.Contains("data has changed"))
                        return DatabaseErrorType.RecordUpdated;

                    if (sErr.Contains("row cannot be located for updating. some values may have been changed since it was last read"))
						return DatabaseErrorType.RecordUpdated;

                    // The broad "locked" test comes after the update checks, so a message
                    // containing both "data has changed" and "locked" is reported as
                    // RecordUpdated.
                    if (sErr.Contains("locked"))
                        return DatabaseErrorType.RecordLocked;

                    if (sErr.Contains("record is deleted"))
                        return DatabaseErrorType.RecordDeleted;

                    if (sErr.Contains("related records exist"))
                        return DatabaseErrorType.RelatedRecordsExist;

                    if (sErr.Contains("includes related records"))
                        return DatabaseErrorType.RelatedRecordsExist;

                    if (sErr.Contains("referential integrity rules require"))
                        return DatabaseErrorType.RelatedRecordRequired;

                    if (sErr.Contains("related record is required"))
                        return DatabaseErrorType.RelatedRecordRequired;

                    // timeout is tested last, so a message that also contains an earlier phrase
                    // takes that earlier classification.
                    if (sErr.Contains("timeout"))
                        return DatabaseErrorType.TimeOut;


                    return DatabaseErrorType.Unknown;

                case DatabaseType.SQL:

                    if (sErr.Contains("duplicate key"))
                        return DatabaseErrorType.InvalidKey;

                    if (sErr.Contains("data has changed"))
                        return DatabaseErrorType.RecordUpdated;

                    if (sErr.Contains("row cannot be located for updating. some values may have been changed since it was last read"))
                        return DatabaseErrorType.RecordUpdated;

                    if (sErr.Contains("locked"))
                        return DatabaseErrorType.RecordLocked;

                    if (sErr.Contains("record is deleted"))
                        return DatabaseErrorType.RecordDeleted;

                    if (sErr.Contains("related records exist"))
                        return DatabaseErrorType.RelatedRecordsExist;

                    // Reference constraint conflicts map to RelatedRecordsExist while foreign key
                    // constraint conflicts map to RelatedRecordRequired; each is listed in both
                    // its "column" and "the" wording.
                    if (sErr.Contains("statement conflicted with column reference constraint"))
                        return DatabaseErrorType.RelatedRecordsExist;

                    if (sErr.Contains("statement conflicted with the reference constraint"))
                        return DatabaseErrorType.RelatedRecordsExist;

                    if (sErr.Contains("statement conflicted with column foreign key constraint"))
                        return DatabaseErrorType.RelatedRecordRequired;

                    if (sErr.Contains("statement conflicted with the foreign key constraint"))
                        return DatabaseErrorType.RelatedRecordRequired;

                    if (sErr.Contains("referential integrity rules require"))
                        return DatabaseErrorType.RelatedRecordRequired;

                    if (sErr.Contains("ssl security error"))
                        return DatabaseErrorType.SSLSecurityError;

                    if (sErr.Contains("timeout"))
                        return DatabaseErrorType.TimeOut;

                    return DatabaseErrorType.Unknown;

                // MySQL distinguishes only duplicate keys and fatal errors; anything else,
                // including lock or timeout messages, is Unknown.
                case DatabaseType.MySQL:

                    if (sErr.Contains("duplicate entry"))
                        return DatabaseErrorType.InvalidKey;

                    if (sErr.Contains("fatal error"))
                        return DatabaseErrorType.FatalError;

                    return DatabaseErrorType.Unknown;

                case DatabaseType.SQLLite:

                    // For SQLLite any message containing "constraint failed" is classed as
                    // InvalidKey, whichever constraint failed.
                    if (sErr.Contains("constraint failed"))
                        return DatabaseErrorType.InvalidKey;

                    if (sErr.Contains("duplicate entry"))
                        return DatabaseErrorType.InvalidKey;

                    return DatabaseErrorType.Unknown;

                default:
                    // Reached for any DatabaseType without a case above, so adding a database type
                    // needs a new case here before Diagnose can be called for it.
                    throw new Exception("Database type not supported");

            }

        }

        /// <summary>
        /// Returns the message for a diagnosed type; Unknown yields an empty string, while any
        /// value without a case here gets the generic unknown-error text from the default branch.
        /// </summary>
        public static string ErrorDescription(DatabaseErrorType ErrorType)
        {

            switch(ErrorType)
            {
                case DatabaseErrorType.Unknown: return "";
                case DatabaseErrorType.EngineProblem: return "There were problems with the database engine.  Check that the software was installed properly.";
                case DatabaseErrorType.DatabaseNotFound: return "The database cannot be found";

                // InvalidKey covers every duplicate-key wording that Diagnose recognizes, so this
                // text is shown for Access, SQL, MySQL and SQLLite duplicates alike.
                case DatabaseErrorType.InvalidKey: return "Invalid record key.  If you are editing a record this could mean you have used a code that already exists.";                
                case DatabaseErrorType.RecordLocked: return "Record is locked by another user.  Please try again.";
                case DatabaseErrorType.RecordUpdated: return "This record has been updated or deleted by someone else.  If you are trying to edit it please try again.";
                case DatabaseErrorType.DeadLock: return "Deadlock situation.";
                case DatabaseErrorType.RecordDeleted: return "The record or the reference to it, has been deleted by another user.";
                case DatabaseErrorType.RelatedRecordsExist: return "The record you are trying to modify or delete is required by another record.";
                case DatabaseErrorType.RelatedRecordRequired: return "The record you are trying to add or modify requires another associated record to exist.";
                case DatabaseErrorType.SSLSecurityError: return "It was not possible to make a secure link with the database please check your security certificates.";
                case DatabaseErrorType.TimeOut: return "The operation timed out or the database stopped responding";
                case DatabaseErrorType.FatalError: return "A fatal error occurred.";

                default: return "An unknown database error has occurred.";
            }
        }
    }
}
