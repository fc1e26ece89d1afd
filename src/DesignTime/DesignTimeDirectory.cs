/*
 * Implements the directory abstraction for design time without touching the disk. Queries return
 * new empty lists or arrays, Exists is false, and timestamps are the current local time. Every
 * delete, move and setter does nothing. The members that would have to produce a directory info or
 * security object throw NotImplementedException instead, so CreateDirectory, GetAccessControl and
 * GetParent always fail. Paths, patterns and search options are never read, so any argument,
 * including null, gets the same result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security.AccessControl;
using SystemInterface;
using SystemInterface.IO;
using SystemInterface.Security.AccessControl;
using SystemWrapper;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    [ExcludeFromCodeCoverage]
    class DesignTimeDirectory : IDirectory
    {
        /// <summary>
        /// Throws instead of returning a directory info. InstallDirectoryHelper.CheckAccess catches
        /// this exception, so with this class it always reports no access.
        /// </summary>
        public IDirectoryInfo CreateDirectory(string path)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The overload with a security argument throws as well and never reads that argument.
        /// </summary>
        public IDirectoryInfo CreateDirectory(string path, IDirectorySecurity directorySecurity)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Deletes are no-ops, so a later Exists call still returns false, as it did before.
        /// </summary>
        public void Delete(string path)
        {
        }

        public void Delete(string path, bool recursive)
        {
        }

        /// <summary>
        /// Each enumeration returns a new empty list, so callers can iterate without a null check
        /// and get a separate instance on every call.
        /// </summary>
        public IEnumerable<string> EnumerateDirectories(string path)
        {
            return new List<string>();
        }

        public IEnumerable<string> EnumerateDirectories(string path, string searchPattern)
        {
            return new List<string>();
        }

        public IEnumerable<string> EnumerateDirectories(string path, string searchPattern, SearchOption searchOption)
        {
            return new List<string>();
        }

        public IEnumerable<string> EnumerateFiles(string path)
        {
            return new List<string>();
        }

        public IEnumerable<string> EnumerateFiles(string path, string searchPattern)
        {
            return new List<string>();
        }

        public IEnumerable<string> EnumerateFiles(string path, string searchPattern, SearchOption searchOption)
        {
            return new List<string>();
        }

        public IEnumerable<string> EnumerateFileSystemEntries(string path)
        {
            return new List<string>();
        }

        public IEnumerable<string> EnumerateFileSystemEntries(string path, string searchPattern)
        {
            return new List<string>();
        }

        public IEnumerable<string> EnumerateFileSystemEntries(string path, string searchPattern, SearchOption searchOption)
        {
            return new List<string>();
        }

        /// <summary>
        /// Nothing exists here, so code that branches on existence takes the not-found path for
        /// every path.
        /// </summary>
        public bool Exists(string path)
        {
            return false;
        }

        /// <summary>
        /// Both security queries throw, because no directory security object is ever built.
        /// </summary>
        public IDirectorySecurity GetAccessControl(string path)
        {
            throw new NotImplementedException();
        }

        public IDirectorySecurity GetAccessControl(string path, AccessControlSections includeSections)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Every timestamp getter wraps DateTime.Now at the moment of the call, so two calls can
        /// return different values.
        /// </summary>
        public IDateTime GetCreationTime(string path)
        {
            return new DateTimeWrap(DateTime.Now);
        }

        public IDateTime GetCreationTimeUtc(string path)
        {
            return new DateTimeWrap(DateTime.Now);
        }

        /// <summary>
        /// The current directory and the directory root are both empty strings, not null.
        /// </summary>
        public string GetCurrentDirectory()
        {
            return "";
        }

        /// <summary>
        /// Array queries return a new empty array for any path, pattern or search option.
        /// </summary>
        public string[] GetDirectories(string path)
        {
            return new string[] { };
        }

        public string[] GetDirectories(string path, string searchPattern)
        {
            return new string[] { };
        }

        public string[] GetDirectories(string path, string searchPattern, SearchOption searchOption)
        {
            return new string[] { };
        }

        public string GetDirectoryRoot(string path)
        {
            return "";
        }

        public string[] GetFiles(string path)
        {
            return new string[] { };
        }

        public string[] GetFiles(string path, string searchPattern)
        {
            return new string[] { };
        }

        public string[] GetFiles(string path, string searchPattern, SearchOption searchOption)
        {
            return new string[] { };
        }

        public string[] GetFileSystemEntries(string path)
        {
            return new string[] { };
        }

        public string[] GetFileSystemEntries(string path, string searchPattern)
        {
            return new string[] { };
        }

        public IDateTime GetLastAccessTime(string path)
        {
            return new DateTimeWrap(DateTime.Now);
        }

        public IDateTime GetLastAccessTimeUtc(string path)
        {
            return new DateTimeWrap(DateTime.Now);
        }

        public IDateTime GetLastWriteTime(string path)
        {
            return new DateTimeWrap(DateTime.Now);
        }

        public IDateTime GetLastWriteTimeUtc(string path)
        {
            return new DateTimeWrap(DateTime.Now);
        }

        /// <summary>
        /// No logical drives are listed.
        /// </summary>
        public string[] GetLogicalDrives()
        {
            return new string[] { };
        }

        /// <summary>
        /// Parent lookup throws, like the other members that would need a directory info.
        /// </summary>
        public IDirectoryInfo GetParent(string path)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Move and all setters below ignore their arguments and never throw.
        /// </summary>
        public void Move(string sourceDirName, string destDirName)
        {
        }

        public void SetAccessControl(string path, IDirectorySecurity directorySecurity)
        {
        }

        public void SetCreationTime(string path, IDateTime creationTime)
        {
        }

        public void SetCreationTimeUtc(string path, IDateTime creationTimeUtc)
        {
        }

        public void SetCurrentDirectory(string path)
        {
        }

        public void SetLastAccessTime(string path, IDateTime lastAccessTime)
        {
        }

        public void SetLastAccessTimeUtc(string path, IDateTime lastAccessTimeUtc)
        {
        }

        public void SetLastWriteTime(string path, IDateTime lastWriteTime)
        {
        }

        public void SetLastWriteTimeUtc(string path, IDateTime lastWriteTimeUtc)
        {
        }
    }
}
