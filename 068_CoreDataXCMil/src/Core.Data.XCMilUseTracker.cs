/*
 * Keeps a per-folder, per-machine use count in an InUseCount.xml file, and every change is made
 * while holding a lock file in the same folder. Increment, Decrement and Remove all go through
 * UpdateUnderLock. GetLock waits for any existing lock file to go away, deleting it once it is
 * older than 60 seconds, then creates it and records its stream in _locks. A fresh tracker loads
 * the XML, changes the entry for the given name or this machine, and saves. ReleaseLock then
 * closes and deletes the lock file. The _locks monitor orders threads in this process, while the
 * write-opened lock file orders processes.
 */
using Core.Sys;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;

namespace Core.Data.XCMil
{
    public static class XCMilUseTracker
    {
        #region Static Stuff
        /// <summary>
        /// Maps each lock file path to the open stream holding it. Every access runs inside
        /// lock(_locks), and the waits elsewhere call Monitor.Wait on this same object.
        /// </summary>
        private static Dictionary<string, System.IO.FileStream> _locks
            = new Dictionary<string, System.IO.FileStream>();

        private const string ACCESS_LOCK_FILENAME = "InUseCount.lck";
        private const int MAX_LOCK_FILE_AGE_IN_SECONDS = 60;
        /// <summary>
        /// 1000 attempts of 20 ms give roughly 20 seconds of waiting per retry loop.
        /// </summary>
        private const int LOCK_ATTEMPTS = 1000;//LOCK_RETRY_DELAY x 1000 = max wait time
        private const int LOCK_RETRY_DELAY = 20;//ms            
        #endregion Static Stuff

        /// <summary>
        /// Returns false when the lock could not be taken, or when the lock file could not be
        /// deleted afterwards. In the second case the count change itself has already been saved.
        /// </summary>
        public static bool Increment(string folderPath, string entityName = null)
        {
            return UpdateUnderLock(folderPath, entityName, tracker => tracker.Increment());
        }

        public static bool Decrement(string folderPath, string entityName = null)
        {
            return UpdateUnderLock(folderPath, entityName, tracker => tracker.Decrement());
        }

        public static bool Remove(string folderPath, string entityName = null)
        {
            return UpdateUnderLock(folderPath, entityName, tracker => tracker.Remove());
        }

        /// <summary>
        /// Runs update on the folder's tracker while holding the folder's lock; the lock is released
        /// whether or not update throws.
        /// </summary>
        private static bool UpdateUnderLock(string folderPath, string entityName, Action<InternalXCMilUseTracker> update)
        {
            if (!GetLock(folderPath)) { return false; }
            try
            {
                // A new tracker re-reads the XML on each call, so every change starts from the
                // count on disk.
                update(new InternalXCMilUseTracker(folderPath, entityName));
            }
            catch
            {
                // Releasing before the rethrow keeps a failed update from leaving the lock file
                // and its _locks entry behind.
                ReleaseLock(folderPath);
                throw;
            }
            return ReleaseLock(folderPath);
        }

        public static bool InUseFileExists(string folderPath)
        {
            return InternalXCMilUseTracker.InternalInUseFileExists(folderPath);
        }

        /// <summary>
        /// The whole acquisition runs inside lock(_locks); the waits below release the monitor so
        /// other threads can lock or release folders meanwhile.
        /// </summary>
        private static bool GetLock(string folderPath)
        {
            lock (_locks)
            {
                string filePath = System.IO.Path.Combine(folderPath, ACCESS_LOCK_FILENAME);
                // Runs first so that an existing lock file, from another process or a thread here,
                // is waited out or removed once stale.
                if (!WaitOnLockFile(filePath, MAX_LOCK_FILE_AGE_IN_SECONDS))
                {
                    return false;
                }

                int attemptsLeft = LOCK_ATTEMPTS;
                // Waits on another thread in this process holding the same path. The wait
                // releases the monitor, so the other thread can call ReleaseLock during this
                // wait.
                while (_locks.ContainsKey(filePath) && attemptsLeft > 0)
                {
                    attemptsLeft--;
                    System.Threading.Monitor.Wait(_locks, LOCK_RETRY_DELAY);
                }

                // Once all attempts are used, the other thread's entry is treated as abandoned:
                // its stream is closed and dropped so this thread can create the file.
                if (attemptsLeft == 0)
                {
                    var forcedDel = _locks[filePath];
                    try
                    {
                        forcedDel.Close();
                        forcedDel.Dispose();
                    }
                    catch { }
                    _locks.Remove(filePath);
                }

                bool hasLock = false;
                try
                {
                    // FileMode.Create makes or truncates the file. FileShare.Read admits readers
                    // only, so a second writer gets an IOException and fails to take the lock.
                    var lockfileStream = new System.IO.FileStream(filePath,
                        System.IO.FileMode.Create,
                        System.IO.FileAccess.Write,
                        System.IO.FileShare.Read);

                    _locks.Add(filePath, lockfileStream);
                    hasLock = true;
                }
                catch (System.IO.IOException)
                { }

                // False here means creating the stream threw an IOException.
                return hasLock;
            }
        }

        /// <summary>
        /// Must run while the caller holds the _locks monitor, as GetLock does, since Monitor.Wait
        /// throws otherwise and any exception in the loop becomes a false return. The loop repeats
        /// until the file is gone. A file younger than maxAgeInSeconds is waited on in 20 ms steps.
        /// An older one is deleted, with up to 1000 tries.
        /// </summary>
        private static bool WaitOnLockFile(string lockFilePath, int maxAgeInSeconds)
        {
            while (System.IO.File.Exists(lockFilePath))
            {
                try
                {
                    var creationTime = new System.IO.FileInfo(lockFilePath).CreationTime;
                    var maxAgeTime = creationTime.AddSeconds(maxAgeInSeconds);
                    // Example: a file created 61 seconds ago against a 60-second limit is past
                    // maxAgeTime and is deleted.
                    if (DateTime.Now.Ticks > maxAgeTime.Ticks)
                    {//forcibly delete lock file!
                        int loopCnt = LOCK_ATTEMPTS;
                        while (loopCnt > 0)
                        {
                            try
                            {
                                System.IO.File.Delete(lockFilePath);
                                break;
                            }
                            catch (System.IO.IOException)
                            {
                                loopCnt--;
                                System.Threading.Monitor.Wait(_locks, LOCK_RETRY_DELAY);
                            }
                        }
                        if (loopCnt == 0)
                        {//no, really, we're going to fail
                            // A false result makes GetLock, and so UpdateUnderLock, fail without
                            // running the update.
                            return false;
                        }
                    }
                    else
                    {//wait on someone else
                        System.Threading.Monitor.Wait(_locks, LOCK_RETRY_DELAY);
                    }
                }
                catch (Exception)
                { return false; }
            }
            return true;
        }

        private static bool ReleaseLock(string folderPath)
        {
            lock (_locks)
            {
                bool wasDeleted = false;
                string filePath = System.IO.Path.Combine(folderPath, ACCESS_LOCK_FILENAME);
                // A folder not locked by this process returns false and leaves any lock file on
                // disk alone.
                if (_locks.ContainsKey(filePath))
                {
                    var lockStream = _locks[filePath];
                    // Closing first releases the handle, which was opened without delete sharing,
                    // so the delete below can succeed.
                    lockStream.Close();

                    int loopCnt = 2000;
                    while (loopCnt > 0)
                    {
                        try
                        {
                            System.IO.File.Delete(filePath);
                            wasDeleted = true;
                            break;
                        }
                        catch (System.IO.IOException)
                        {
                            loopCnt--;
                            // Thread.Sleep keeps the _locks monitor during these retries, up to
                            // 2000 × 20 ms, so other threads cannot take or release any lock
                            // meanwhile.
                            System.Threading.Thread.Sleep(LOCK_RETRY_DELAY);
                        }
                    }

                    lockStream.Dispose();
                    // The entry is removed even when the delete failed, in which case false is
                    // returned.
                    _locks.Remove(filePath);
                }
                return wasDeleted;
            }
        }

        [DataContract(Name = "XCMilUseTracker", Namespace = "")]
        private class InternalXCMilUseTracker
        {
            private const string IN_USE_COUNT_FILENAME = "InUseCount.xml";
            private readonly string _inuseFilePath;
            private readonly string _entityName;

            /// <summary>
            /// Only this list is serialized; the file path and entity name come from the
            /// constructor on each call.
            /// </summary>
            [DataMember(IsRequired = true)]
            private List<Entity> Entities;

            public InternalXCMilUseTracker(string folderPath, string entityName = null)
            {
                this._inuseFilePath = System.IO.Path.Combine(folderPath, IN_USE_COUNT_FILENAME);

                if (!string.IsNullOrEmpty(entityName))
                {
                    _entityName = entityName;
                }
                else
                {
                    string notUsed = default(string);
                    // Without an explicit name, the entry is keyed by the machine ID, falling back
                    // to Environment.MachineName when GetMachineID returns false.
                    if (!ApplicationData.GetMachineID(out _entityName, out notUsed))
                    {
                        //just incase XAS isn't available or gave an empty machineID
                        _entityName = Environment.MachineName;
                    }
                }

                var serializer = new DataContractSerializer(typeof(InternalXCMilUseTracker));
                // A missing, malformed or unreadable file starts an empty list. Other errors, such
                // as a missing folder, propagate to UpdateUnderLock.
                try
                {
                    using (var stream = new System.IO.FileStream(_inuseFilePath,
                        System.IO.FileMode.Open))
                    {
                        // DataContractSerializer does not run this constructor, so the read
                        // instance carries only Entities, which are copied across.
                        var instance = (InternalXCMilUseTracker)serializer.ReadObject(stream);
                        this.Entities = instance.Entities;
                    }
                }
                catch (System.IO.FileNotFoundException)
                {
                    this.Entities = new List<Entity>();
                }
                catch (XmlException)
                {
                    this.Entities = new List<Entity>();
                }
                catch (SerializationException)
                {
                    this.Entities = new List<Entity>();
                }
            }

            public int Count
            {
                get { return this.Entities.Count; }
            }

            public Entity this[int i]
            {
                get { return this.Entities[i]; }
            }

            public void Remove()
            {
                // Removes the first entry with this name and saves. The break ends the
                // enumeration, which would throw if it continued after the list changed.
                foreach (var entity in from belrinex in this.Entities
                                       where belrinex.Name == _entityName
                                       select belrinex)
                {
                    Entities.Remove(entity);
                    Save();
                    break;
                }
            }

            public void Increment()
            {
                // The first matching entry gains one and is saved, and the return skips Add. With
                // no match, Add stores a new entry with count 1.
                foreach (var entity in from belrinex in this.Entities
                                       where belrinex.Name == _entityName
                                       select belrinex)
                {
                    entity.UseCount++;
                    Save();
                    return;
                }
                Add(1);
            }

            public void Decrement()
            {
                foreach (var entity in from belrinex in this.Entities
                                       where belrinex.Name == _entityName
                                       select belrinex)
                {
                    // Example: a count of 1 drops to 0, so Remove deletes the entry and saves, and
                    // the following Save deletes the file again if the list is empty. With no
                    // matching entry, nothing changes and nothing is saved.
                    entity.UseCount--;
                    if(entity.UseCount == 0)
                    {
                        Remove();
                    }
                    Save();
                    return;
                }
            }

            public static bool InternalInUseFileExists(string folderPath)
            {
                return System.IO.File.Exists(System.IO.Path.Combine(folderPath, IN_USE_COUNT_FILENAME));
            }

            private void Save()
            {
                // An empty list deletes the file instead of writing it, so InUseFileExists turns
                // false once the last entry goes; delete errors are ignored.
                if (this.Entities.Count == 0)
                {
                    try { System.IO.File.Delete(_inuseFilePath); }
                    catch { }
                }
                else
                {
                    var serializer = new DataContractSerializer(typeof(InternalXCMilUseTracker));
                    // FileMode.Create replaces the previous contents entirely.
                    using (var stream = new System.IO.FileStream(_inuseFilePath,
                        System.IO.FileMode.Create))
                    {
                        serializer.WriteObject(stream, this);
                    }
                }
            }

            private void Add(int useCount = 1)
            {
                // Keeps one entry per name; when a match exists, nothing is saved.
                if (this.Entities.Any(entity => entity.Name == _entityName))
                {
                    return;
                }

                Entities.Add(new Entity
                {
                    Name = _entityName,
                    UseCount = useCount
                });
                this.Save();
            }
        }
    }
}
