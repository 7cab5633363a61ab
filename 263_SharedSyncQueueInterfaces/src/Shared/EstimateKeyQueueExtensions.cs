/*
 * Turns an estimate key into the string that identifies it in the queue: the project ID of the
 * key, cast to a project key.
 */
using System;
using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue.Interfaces.Shared
{
    public static class EstimateKeyQueueExtensions
    {
    	public static String ToQueueIdentifier(this EstimatePrimaryKey estimateKey)
    	{
    		var projectKey = (EstimateProjIDKey)estimateKey;
    		
    		return projectKey.ProjectID;
    	}
    }
}
