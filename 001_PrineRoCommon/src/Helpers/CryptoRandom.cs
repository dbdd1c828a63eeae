using System;
using System.Security.Cryptography;
using System.Threading;

namespace PrineRo.Common.Helpers
{
	/// <summary>
	/// Random replacement fed by RNGCryptoServiceProvider. All buffer access goes through one write
	/// lock. After Dispose, calls run nothing and return 0 or default values.
	/// </summary>
	public class CryptoRandom : Random, IDisposable
	{
        private RNGCryptoServiceProvider cryptoProvider;
        private byte[] buffer;
        private int bufferPosition;
        private ReaderWriterLockSlim randomLock;
        private bool isDisposing;
        
        public CryptoRandom()
        : this(true)
        {}
        
        /// <summary>
        /// The seed is ignored, because the output never comes from the base generator.
        /// </summary>
        public CryptoRandom(int ignoredSeed)
            : this(true)
        {}
        
        public CryptoRandom(bool isRandomPoolEnabled)
            : base()
        {
            IsRandomPoolEnabled = isRandomPoolEnabled;
            randomLock = new ReaderWriterLockSlim();
            cryptoProvider = new RNGCryptoServiceProvider();
        }
		
        public bool IsRandomPoolEnabled
        {
            get;
            private set;
        }
        
        public override int Next()
        {
            // Clearing the sign bit keeps the result between 0 and int.MaxValue.
            var randomInt = (int)(GetRandomUInt32() & 0x7fffffff);
            return randomInt;
        }

        public override int Next(int minValue, int maxValue)
        {
            if (minValue > maxValue)
            {
                throw new ArgumentOutOfRangeException("minValue");
            }

            if (minValue == maxValue)
            {
                return minValue;
            }
            
            // Rejection sampling keeps every result equally likely. For minValue 1 and maxValue 7,
            // diff is 6 and upperBound is 4294967296 - 4 = 4294967292. Draws at or above that are
            // retried, and the rest map to 1 through 6.
            long diff = (long)maxValue - minValue;
            long upperBound = 4294967296L - (4294967296L % diff);
            uint randomUInt;

            do
            {
                randomUInt = GetRandomUInt32();
            }
            while (randomUInt >= upperBound);

            return (int)(minValue + (randomUInt % diff));
        }

        public override int Next(int maxValue)
        {
            if (maxValue < 0)
            {
                throw new ArgumentOutOfRangeException("maxValue");
            }

            return Next(0, maxValue);
        }

        public override double NextDouble()
        {
            var randomUInt = GetRandomUInt32();
            // Dividing by 2^32 keeps the result below 1. The largest draw gives
            // 4294967295/4294967296.
            var randomDouble = randomUInt/((double)uint.MaxValue + 1);
            return randomDouble;
        }

        public override void NextBytes(byte[] buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            ExecuteThreadSafe(
                () => {
                    if (IsRandomPoolEnabled && this.buffer == null)
                    {
                        InitializeBuffer();
                    }

                    if (IsRandomPoolEnabled && buffer.Length <= this.buffer.Length)
                    {
                        var inputLength = buffer.Length;
                        EnsureBuffer(inputLength);

                        // copy over output bytes to buffer
                        Buffer.BlockCopy(this.buffer, bufferPosition, buffer, 0, inputLength);

                        // update position in internal buffer
                        bufferPosition += inputLength;
                    }
                    else
                    {
                        // Fills directly from the provider without using or advancing the pool.
                        cryptoProvider.GetBytes(buffer);
                    }
                }
            );
        }

        private void InitializeBuffer()
        {
            // The pool is 512 bytes when enabled, otherwise 4 bytes, so every number then needs a
            // fresh provider call.
            var randomBufferSize = IsRandomPoolEnabled
                ? 512
                : sizeof(uint);

            if (buffer == null || buffer.Length != randomBufferSize)
            {
                buffer = new byte[randomBufferSize];
            }

            cryptoProvider.GetBytes(buffer);
            // A refill restarts reading at the start of the pool.
            bufferPosition = 0;
        }

        private uint GetRandomUInt32()
        {
            return ExecuteThreadSafe(
                () => {
                    EnsureBuffer(sizeof(uint));
                    
                    // convert 4 bytes into a 32-bit integer
                    var randomUInt = BitConverter.ToUInt32(buffer, bufferPosition);
  
  					// update position in internal buffer
                    bufferPosition += sizeof(uint);
                    
                    return randomUInt;
                },
                0u
            );
        }
        
        private void EnsureBuffer(int requiredBytes)
        {
            if (buffer == null)
            {
                InitializeBuffer();
            }

            if (requiredBytes > buffer.Length)
            {
                throw new ArgumentOutOfRangeException(
                    "requiredBytes",
                    "cannot be greater than random buffer");
            }

            // Bytes left over are discarded on refill. With 512 bytes at position 510, a 4-byte
            // request triggers a refill.
            if (buffer.Length - bufferPosition < requiredBytes)
            {
                InitializeBuffer();
            }
        }
        
        /// <summary>
        /// The finalizer path releases nothing. Only an explicit Dispose frees the provider and the
        /// lock.
        /// </summary>
        ~CryptoRandom()
        {
            Dispose(false);
        }
        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        
        private void Dispose(bool disposing)
        {
            // isDisposing makes repeated Dispose calls do nothing.
            if (!disposing || isDisposing)
            {
                return;
            }
            
            isDisposing = true;
            
            ExecuteThreadSafe(
                () =>
                {
                    cryptoProvider.Dispose();
                    cryptoProvider = null;
                    buffer = null;
                }
            );
            
            // The lock is disposed outside ExecuteThreadSafe because it cannot be disposed while
            // held. Setting it to null makes later calls return their failed value.
            randomLock.Dispose();
            randomLock = null;
        }
        
        private void ExecuteThreadSafe(Action toExecute)
        {
            ExecuteThreadSafe<object>(() => { toExecute(); return null; });
        }
        
        private T ExecuteThreadSafe<T>(Func<T> toExecute, T failed = default(T))
        {
            // Set to null by Dispose, so calls after disposal skip the work.
            if (randomLock == null)
            {
                return failed;
            }
        	
        	try
        	{
                try
                {
                    randomLock.EnterWriteLock();
                }
                catch (ObjectDisposedException)
                {
                    return failed;
                }
        		
                return toExecute();
        	}
            finally
            {
                try
                {
                    this.randomLock.ExitWriteLock();
                }
                catch (ObjectDisposedException) { }
            }
        }
	}
}
