<%@ WebService Class="TelneTiaServer.SessionManager, TelneTiaServer" %>
