/*
 * One Boolean member changes a user code from old to new.
 */
using System;

namespace Core.Interface.ITables
{
    public interface IUserCode
    {
        Boolean ChangeUserCode(String oldUserCode, String newUserCode);
    }
}
