<%@ WebService Class="TelneTiaServer.DocumentSchemaManager, TelneTiaServer" %>
