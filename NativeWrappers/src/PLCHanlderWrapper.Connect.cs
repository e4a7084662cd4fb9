namespace NativeWrappers
{
	/// <summary>
	/// The connections and the symbol list of the native PLC handler. Every connect returns 0,
	/// or the handler's error code.
	/// </summary>
	public partial class PLCHanlderWrapper
	{
		public unsafe PLCHanlderWrapper()
		{
			m_pPlcHandler = CEasyPLCHandler.Create();
		}

		/// <summary>
		/// Reads a CoDeSys V2 symbol file as the PLC.
		/// </summary>
		public unsafe int ConnectToSimulation(string symbolFile, int options, int timeout)
		{
			return CEasyPLCHandler.ConnectToSimulation(m_pPlcHandler, symbolFile, options, timeout);
		}

		/// <summary>
		/// Reads a CoDeSys V3 symbol configuration (XML) as the PLC.
		/// </summary>
		public unsafe int ConnectToSimulation3(string symbolFile, int options, int timeout)
		{
			return CEasyPLCHandler.ConnectToSimulation3(m_pPlcHandler, symbolFile, options, timeout);
		}

		public unsafe int ConnectTcpipViaGateway(string gateway, string address, PLCHandlerProtocol protocol, int options, int tries, int timeout, uint port)
		{
			return CEasyPLCHandler.ConnectTcpipViaGateway(m_pPlcHandler, gateway, address, protocol, options, tries, timeout, port);
		}

		public unsafe int ConnectTcpipViaArti(string address, PLCHandlerProtocol protocol, int options, int tries, int timeout, uint port)
		{
			return CEasyPLCHandler.ConnectTcpipViaArti(m_pPlcHandler, address, protocol, options, tries, timeout, port);
		}

		public unsafe int ConnectViaGateway3(string gateway, string address, int tries, int timeout)
		{
			return CEasyPLCHandler.ConnectViaGateway3(m_pPlcHandler, gateway, address, tries, timeout);
		}

		public unsafe int ConnectViaArti3(string address, int tries, int timeout)
		{
			return CEasyPLCHandler.ConnectViaArti3(m_pPlcHandler, address, tries, timeout);
		}

		public unsafe int ConnectRs232ViaArti(short port, uint baudRate, int options, int tries, int timeout)
		{
			return CEasyPLCHandler.ConnectRs232ViaArti(m_pPlcHandler, port, baudRate, options, tries, timeout);
		}

		/// <summary>
		/// Every symbol of the connected PLC, copied out of the handler; null when the handler
		/// cannot list them (its code is kept in m_nLastGetAllItemsStatus).
		/// </summary>
		public unsafe PlcSymbolDescWrapper[] GetAllItems()
		{
			lock (m_GetAllItemsLock)
			{
				PlcSymbolDesc* items;
				uint count;
				m_nLastGetAllItemsStatus = CEasyPLCHandler.GetAllItems(m_pPlcHandler, &items, &count);
				if (m_nLastGetAllItemsStatus != 0)
				{
					return null;
				}
				PlcSymbolDescWrapper[] result = new PlcSymbolDescWrapper[count];
				for (int i = 0; i < count; i++)
				{
					result[i] = new PlcSymbolDescWrapper(items + i);
				}
				return result;
			}
		}

		/// <summary>
		/// Releases the native handler once.
		/// </summary>
		protected unsafe void FreeNativeHandler()
		{
			if (m_pPlcHandler != null)
			{
				CEasyPLCHandler.Delete(m_pPlcHandler);
				m_pPlcHandler = null;
			}
		}
	}
}
