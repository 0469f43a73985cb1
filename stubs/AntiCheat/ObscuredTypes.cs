// Stand-in for Anti-Cheat Toolkit's obscured numbers (CodeStage.AntiCheat.ObscuredTypes): each value is
// kept XOR-ed with a random key of its own and converts to and from the plain number.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        readonly int mKey;
        readonly int mHiddenValue;

        ObscuredInt(int value)
        {
            mKey = Random.Shared.Next();
            mHiddenValue = value ^ mKey;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.mHiddenValue ^ value.mKey;
        }

        public static ObscuredInt operator ++(ObscuredInt value)
        {
            return (int)value + 1;
        }

        public static ObscuredInt operator --(ObscuredInt value)
        {
            return (int)value - 1;
        }

        public bool Equals(ObscuredInt other)
        {
            return (int)this == (int)other;
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredInt other && Equals(other);
        }

        public override int GetHashCode()
        {
            return ((int)this).GetHashCode();
        }

        public override string ToString()
        {
            return ((int)this).ToString();
        }
    }

    public struct ObscuredLong : IEquatable<ObscuredLong>
    {
        readonly long mKey;
        readonly long mHiddenValue;

        ObscuredLong(long value)
        {
            mKey = Random.Shared.NextInt64();
            mHiddenValue = value ^ mKey;
        }

        public static implicit operator ObscuredLong(long value)
        {
            return new ObscuredLong(value);
        }

        public static implicit operator long(ObscuredLong value)
        {
            return value.mHiddenValue ^ value.mKey;
        }

        public bool Equals(ObscuredLong other)
        {
            return (long)this == (long)other;
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredLong other && Equals(other);
        }

        public override int GetHashCode()
        {
            return ((long)this).GetHashCode();
        }

        public override string ToString()
        {
            return ((long)this).ToString();
        }
    }
}
