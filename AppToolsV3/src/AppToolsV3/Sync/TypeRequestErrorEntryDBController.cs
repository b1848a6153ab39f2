using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using AppToolsV3.LocalDB.LiteDB;
using P42.Utils;

namespace AppToolsV3.Sync
{
    public static class TypeRequestErrorEntryDBController
    {
        /// <summary>
        /// Stores an error for the type and replaces any earlier error of the same request type.
        /// CreateType wins over UpdateError when both apply.
        /// </summary>
        // Create, update and delete pushes run at once and read, change and write the same type
        // entry: one at a time, so no error is lost.
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static AddErrorResult AddRequestError(SyncType type, TypeRequestErrorEntry.RequestError requestError)
        {
            AddErrorResult? result = null;
            var typeEntry = DBContext.Instance.TypeRequestErrorEntries().FindOne(x => x.Type == type);
            if (typeEntry == null)
            {
                typeEntry = new TypeRequestErrorEntry { Type = type };
                result = AddErrorResult.CreateType;
            }

            // An earlier error of the same request type is dropped, not merged, so its ErrorText
            // and CountFailed are lost.
            var error = typeEntry.RequestErrors.Find(x => x.Type == requestError.Type);
            if (error != null)
            {
                typeEntry.RequestErrors.Remove(error);
                if (result == null)
                    result = AddErrorResult.UpdateError;
            }

            typeEntry.RequestErrors.Add(requestError);
            if (result == null)
                result = AddErrorResult.CreateError;

            // Upsert covers both a new type entry and an existing one.
            DBContext.Instance.TypeRequestErrorEntries().Upsert(typeEntry);
            return result.Value;
        }

        /// <summary>
        /// Removes one request type's error and deletes the whole type entry once its list is
        /// empty, so an entry is never stored with no errors.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static RemoveErrorResult RemoveRequestError(SyncType type, TypeRequestErrorEntry.RequestError.RequestType typeToDelete)
        {
            var typeEntry = DBContext.Instance.TypeRequestErrorEntries().FindOne(x => x.Type == type);
            if (typeEntry == null)
                return RemoveErrorResult.TypeNotFound;

            var error = typeEntry.RequestErrors.Find(x => x.Type == typeToDelete);
            if (error == null)
                return RemoveErrorResult.ErrorNotFound;

            typeEntry.RequestErrors.Remove(error);

            if (typeEntry.RequestErrors.Count == 0)
            {
                // all errors deleted, so we can delete the typeentry too
                DBContext.Instance.TypeRequestErrorEntries().DeleteMany(x => x.Type == type);
                return RemoveErrorResult.TypeDeleted;
            }

            // Update is enough here because the entry was just read from the collection.
            DBContext.Instance.TypeRequestErrorEntries().Update(typeEntry);
            return RemoveErrorResult.ErrorDeleted;
        }

        public enum AddErrorResult
        {
            CreateType,
            CreateError,
            UpdateError,
        }

        public enum RemoveErrorResult
        {
            ErrorNotFound,
            TypeNotFound,
            ErrorDeleted,
            TypeDeleted
        }
    }

}
