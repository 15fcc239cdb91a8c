using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelroVo.OneClick.Connector.Model;

namespace TelroVo.OneClick.Connector.Services.Default
{
	/// <summary>
	/// Keeps the tokens in memory only, for the lifetime of the factory; clients of the same
	/// factory share them.
	/// </summary>
	internal class TransientTokenStore : ITokenStore
	{
		private readonly Dictionary<Guid, PortalMemberToken> _tokens = new Dictionary<Guid, PortalMemberToken>();

		public Task StoreAsync(Guid userId, PortalMemberToken token)
		{
			lock (_tokens)
			{
				_tokens[userId] = token;
			}
			return Task.CompletedTask;
		}

		public Task<PortalMemberToken> ReadAsync(Guid userId)
		{
			lock (_tokens)
			{
				_tokens.TryGetValue(userId, out var token);
				return Task.FromResult(token);
			}
		}

		public Task DeleteAsync(Guid userId)
		{
			lock (_tokens)
			{
				_tokens.Remove(userId);
			}
			return Task.CompletedTask;
		}
	}
}
